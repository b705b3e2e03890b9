// Stand-in game server: the battle area. A new player gets the starting characters; each
// character's skills come from the seed.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Seed
    {
        /// <summary>The characters a player made in the game starts with.</summary>
        public List<SeedCharacter> newPlayerCharacters = new List<SeedCharacter>();
        /// <summary>Each character's skills (by character id), sent with the character.</summary>
        public Dictionary<int, List<int>> characterSkills = new Dictionary<int, List<int>>();
        /// <summary>Each character's soul abilities (by character id), at level 1.</summary>
        public Dictionary<int, List<int>> characterSoulAbilities = new Dictionary<int, List<int>>();
    }

    public partial class World
    {
        /// <summary>The character's skills as the client takes them.</summary>
        private List<SkillInfo> CharacterSkills(int charId)
        {
            List<SkillInfo> skills = new List<SkillInfo>();
            List<int> ids;
            if (_seed.characterSkills.TryGetValue(charId, out ids))
            {
                foreach (int id in ids)
                {
                    SkillInfo skill = new SkillInfo();
                    skill.SkillId = id;
                    skills.Add(skill);
                }
            }
            return skills;
        }

        private List<SoulAbilityInfo> CharacterSoulAbilities(int charId)
        {
            List<SoulAbilityInfo> abilities = new List<SoulAbilityInfo>();
            List<int> ids;
            if (_seed.characterSoulAbilities.TryGetValue(charId, out ids))
            {
                foreach (int id in ids)
                {
                    SoulAbilityInfo ability = new SoulAbilityInfo();
                    ability.Id = id;
                    ability.SoulAbilityLevel = 1;
                    abilities.Add(ability);
                }
            }
            return abilities;
        }
    }
}
