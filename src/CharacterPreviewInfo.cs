/// <summary>
/// What the skill preview panel shows: the character at its stage, playing the skills.
/// </summary>
public class CharacterPreviewInfo
{
    public int charId;
    public int stage;
    public int[] skillId;
}
