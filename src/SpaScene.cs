/*
 * Shows or hides the hot-spring characters in step with fog tweens. Play with isMove true clears
 * the fog and fills the slots; false brings the fog back and hides every slot. Slots are filled in
 * order from the player's met characters, each with a body portrait from its config and a face
 * picked at random from a resource config.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SpaScene : MonoBehaviour
{
    [Serializable]
    public struct SpringCharacter
    {
        public PortraitController springRole;

        public PortraitController springRoleFace;
    }

    public List<SpaScene.SpringCharacter> roleList;

    public UIPlayTween hideFogTween;

    public UIPlayTween showFogTween;

    public void Play(bool isMove)
    {
        if (isMove)
        {
            this.hideFogTween.Play(true);
            // With Global.isCheckSexy set, the fog still clears but the slots stay hidden.
            if (Global.isCheckSexy)
            {
                this.HideCharacter();
            }
            else
            {
                this.ShowCharacter();
            }
        }
        else
        {
            this.showFogTween.Play(true);
            this.HideCharacter();
        }
    }

    private void ShowCharacter()
    {
        List<int> metCharacterList = Singleton<GameManager>.Instance.HotSpringMgr.MetCharacterList;
        ResourceConfig resourceConfig = ResourceConfig.GetResourceConfig(15);
        for (int i = 0; i < this.roleList.Count; i++)
        {
            // SpringCharacter is a struct, so this is a copy, but its fields are component
            // references, so SetActive acts on the real objects.
            SpaScene.SpringCharacter springCharacter = this.roleList[i];
            // Slot i shows met character i: with 2 met characters and 4 slots, slots 2 and 3 are
            // hidden, and met characters beyond the slot count are not shown.
            if (i < metCharacterList.Count)
            {
                int characterId = metCharacterList[i];
                springCharacter.springRole.gameObject.SetActive(true);
                springCharacter.springRoleFace.gameObject.SetActive(true);
                SpringCharacterConfig configById = Singleton<ConfigManager>.Instance.SpringCharacter.GetConfigById(characterId);
                // Without a config, both objects are still activated but keep whatever portraits
                // they showed before.
                if (configById != null)
                {
                    springCharacter.springRole.SetPortrait(PortraitController.ResourceConfigType.CharacterResourceConfig, ResourceConfig.ResourceType.HotSpringRole, configById.Avatar, 0, 0, false, 0);
                    int characterFaceResId = 0;
                    if (resourceConfig != null)
                    {
                        List<ResourceConfig.Resource> configList = resourceConfig.configList;
                        if (configList != null)
                        {
                            // Integer Random.Range excludes its upper bound, so the index runs
                            // from 0 to Count minus 1; if the config or its list is null, the face
                            // id stays 0.
                            int index = UnityEngine.Random.Range(0, configList.Count);
                            ResourceConfig.Resource resource = configList[index];
                            if (resource != null)
                            {
                                characterFaceResId = resource.id;
                            }
                        }
                    }
                    springCharacter.springRoleFace.SetPortrait(PortraitController.ResourceConfigType.ResourceConfig, ResourceConfig.ResourceType.HotSpringFace, characterFaceResId, 0, 0, false, 0);
                }
            }
            else
            {
                springCharacter.springRole.gameObject.SetActive(false);
                springCharacter.springRoleFace.gameObject.SetActive(false);
            }
        }
    }

    private void HideCharacter()
    {
        for (int i = 0; i < this.roleList.Count; i++)
        {
            SpaScene.SpringCharacter springCharacter = this.roleList[i];
            springCharacter.springRoleFace.gameObject.SetActive(false);
            springCharacter.springRole.gameObject.SetActive(false);
        }
    }
}
