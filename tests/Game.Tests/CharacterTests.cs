/*
 * The constructor boots the game, logs in as tester and waits for the game-start state, and
 * Dispose stops it. xUnit builds a new instance for each test, so each test gets its own boot and
 * logged-in player. The picker and the character come from GameManager once the login has
 * finished.
 */
using System;
using System.Collections.Generic;
using Xunit;

// The character picker, fight power and its change event.
public class CharacterTests : IDisposable
{
    public CharacterTests()
    {
        GameRun.Boot();
        GameRun.LoginAs("tester", "123456");
        GameRun.Until(() => GameRun.Login.State == LoginState.GameStart, "the game start");
    }

    public void Dispose()
    {
        GameRun.Stop();
    }

    [Fact]
    public void PickerCapsRareCharactersUntilOneIsDropped()
    {
        SelectCharacterMgr picker = GameManager.Instance.SelectCharacterMgr;
        int limitChanges = 0;
        picker.ExceedMultiSelectLimitChangedEvent += () => ++limitChanges;
        picker.Init(SelectCharacterShowType.ShowAllHideUsedLimit, new List<int>(), null, true, false, 1, 3);

        Assert.True(picker.SelectCharacter(1001));
        Assert.True(picker.SelectCharacter(1002));
        // 1002 and 1003 are SR: with a cap of one, 1003 waits until 1002 is dropped.
        Assert.False(picker.SelectCharacter(1003));
        // A pick refused at the cap still raises the limit-changed event, so the counter is above
        // zero.
        Assert.True(limitChanges > 0);
        Assert.True(picker.UnselectCharacter(1002));
        Assert.True(picker.SelectCharacter(1003));
        Assert.Equal(new List<int> { 1001, 1003 }, picker.SelectedList);
        Assert.False(picker.SelectCharacter(4242));
    }

    [Fact]
    public void LevelUpRaisesFightPowerAndTellsListeners()
    {
        Character character = GameManager.Instance.MainPlayer.GetCharacterById(1001);
        float before = character.FightAbility;
        Assert.True(before > 0);
        Character changed = null;
        // The handler keeps the changed character so that the wait below can end once the server's
        // change has been applied on the client.
        character.OnAttributeChangedEvent += (c, type) => changed = c;

        ResPlayerAttributeChangeMessage levelUp = new ResPlayerAttributeChangeMessage();
        levelUp.AttributeType = (int)PlayerAttributeType.Level;
        levelUp.Value = 13;
        // The level change is sent from the test server over the tester account's session, so it
        // reaches the client as a server message rather than as a local call.
        Boot.Server.World.FindAccount("tester").Session.Send(levelUp);
        GameRun.Until(() => changed != null, "the attribute change");

        Assert.True(character.FightAbility > before);
        // FightAbilityDelta has to equal the new fight power minus the old, compared to three
        // decimal places.
        Assert.Equal(character.FightAbility - before, character.FightAbilityDelta, 3);
    }
}
