/*
 * Drives the fight scene end to end through runs loaded by Fights and scripted TestGame input,
 * then checks the screen and the saved files: potions, pad pause, heroic locks, the low-life hint,
 * group effects, giving up in a friend match, the fight events, summons, group dialogs and quest
 * unlocks. Each test loads a fresh run, so the static Heroes, Monsters and Monk properties read
 * FightModel on every access instead of holding one fight. Time only moves through TestGame wait
 * commands, so each assert comes after the waits that let the turns it checks play out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FightScreenTests
    {
        /// <summary>
        /// Read through the FightModel singleton on each access, so these follow whichever fight
        /// the last Fights call loaded.
        /// </summary>
        static List<GameObject> Heroes => FightModel.Instance.fightMain.characterObjectList;
        static List<GameObject> Monsters => FightModel.Instance.fightMain.monsterObjectList;
        /// <summary>
        /// Slot 1 because Fights.Monk writes the hero with position 1.
        /// </summary>
        static Fighter Monk => Fights.Slot(Heroes, 1);
        /// <summary>
        /// A group with one monster in slot 0; it ends with the two braces that close the monster
        /// list's group and the group member, which the dialog test trims off.
        /// </summary>
        const string OneRat = "\"group\":{\"monsterInPositionList\":[{\"monsterId\":1,\"pos\":0}]}";

        [Fact]
        public void PotionHealsTheHeroPlayingUsesItUpAndEndsTheTurn()
        {
            // The monk starts at 50 of 110 life, and the saved inventory holds two of item 1.
            FightMain fight = Fights.Saved(Fights.Lich, team: Fights.Monk(50));
            Assert.Same(Monk, fight.launcher);
            TestGame.Run("call ItemObject#0.OnDoubleClick", "wait 0.5");
            // 50 + 30 = 80, matching the +30 in the history line below.
            Assert.Equal(80, Monk.getFighter().life);
            // The saved count drops from 2 to 1.
            Assert.Contains("{\"itemId\":1,\"number\":1}", TestGame.File("inventory.json"));
            Assert.Equal("monk : SPELL_POTION -> monk +30", FightModel.Instance.historyTurnList[0].getText());
            // Using the potion passes the turn, so by now a monster is playing.
            TestGame.Run("wait 2");
            Assert.True(fight.launcher.isAMonster());
        }

        [Fact]
        public void PadStartOpensThePauseMenuOnAHerosTurnAndTheHistoryClosesIt()
        {
            // The pad is attached in prepare, so it exists before the fight scene loads.
            FightMain fight = Fights.Saved(Fights.Lich, team: Fights.Monk(), prepare: () => InControl.InputManager.AttachDevice(new InControl.InputDevice("Pad")));
            Assert.False(fight.isInPause());
            // JoystickButton7 arrives while the monk has its turn.
            TestGame.Run("key JoystickButton7");
            Assert.True(fight.isInPause());
            TestGame.Run("call FightMain.openHistoryPanel");
            Assert.False(fight.isInPause());
        }

        [Fact]
        public void HeroicDungeonLocksThePotions()
        {
            // The run text is spliced in after questNumber, which adds the isHeroic flag to the
            // saved run.
            FightMain fight = Fights.Saved(Fights.Lich, run: ",\"isHeroic\":true");
            Assert.True(fight.potionLocker.activeSelf);
            // With the potions locked no item object is left in the scene.
            Assert.Null(TestGame.Find<ItemObject>());
        }

        [Fact]
        public void PotionHintShowsOnceWhenAHeroStartsItsTurnAtLowLife()
        {
            FightMain fight = Fights.Saved(Fights.Rats, team: Fights.Monk(50));
            TestGame.Run("wait 5");
            Assert.True(fight.potionHelp.activeSelf);
            // The hint is recorded in settings.json, which keeps it from showing again.
            Assert.Contains("tutoPotionInFight", TestGame.File("settings.json"));
            Fights.Cast();
            TestGame.Run("wait 8");
            Assert.Same(Monk, fight.launcher);
            // After the monk's second turn the hint line has been printed just once.
            Assert.Single(TestGame.Printed.Split('\n'), l => l.StartsWith("should play take potion"));
        }

        [Fact]
        public void GroupEffectsLandOrAreResistedAndTheHistoryShowsThemWithTheBlockedTurns()
        {
            // Effect 10, named EFFECT_SLEEP in the history below, goes on the room's group before
            // the scene loads.
            FightMain fight = Fights.Saved(Fights.Lich, prepare: () =>
                DungeonModel.Instance.addEffectOnGroup(DungeonModel.Instance.getCurrentRoom().group, EffectManager.getEffect(10)));
            Assert.False(Fights.Slot(Monsters, 0).getEffectManager().hasEffect(10));
            // Slot 0 resists the effect and slot 2 keeps it, as the history lines confirm.
            Assert.True(Fights.Slot(Monsters, 2).getEffectManager().hasEffect(10));
            Fights.Cast();
            TestGame.Run("wait 3", "call FightMain.openHistoryPanel");
            Assert.True(fight.historyPanel.gameObject.activeSelf);
            // One entry per line: the lich's resist, the monk's punch, then the cultist's turn
            // lost to the sleep.
            Assert.Equal(new[] { "MONSTER_LICH#0 resists EFFECT_SLEEP", "monk : SPELL_PUNCH -> MONSTER_LICH#0 -14", "MONSTER_CULTIST#2 is blocked by EFFECT_SLEEP" },
                fight.historyPanel.historyText.text.Split('\n'));
        }

        // the friends screen makes the match the current one (the way from it to a dungeon is not in the code)
        static void Match(int matchId, OnlineProfile friend)
        {
            DungeonModel.Instance.match = new OnlineMatch(matchId, GameMode.FRIEND, friend);
            // Gives the player its own device id and an empty profile on the test server, so the
            // result request has a sender.
            PlayerModel.Instance.player.onlineProfile.deviceId = "me";
            GameServer.Profiles["me"] = new LitJson.JsonData();
        }

        [Fact]
        public void GivingUpSendsTheMatchResultThenLeavesTheDungeon()
        {
            Fights.Saved(Fights.Lich, prepare: () => Match(7, new OnlineProfile { deviceId = "friend" }));
            // Opens the exit dialog, confirms it, then waits for the request and the scene change.
            TestGame.Run("call FightMain.OpenExitDialog", "call ConfirmDialog.confirm", "wait 5");
            GameServer.Request sent = GameServer.Received.Single(r => r.path == "/friends/match_result");
            // The body carries the match id, the friend's device id and result 1.
            Assert.Contains("\"matchId\":7", sent.body);
            Assert.Contains("\"friendId\":\"friend\"", sent.body);
            Assert.Contains("\"result\":1", sent.body);
            Assert.Contains("[scene] MenuScene", TestGame.Printed);
            // The run in progress is cleared on disk.
            Assert.Contains("\"dungeon\":null", TestGame.File("dungeonInProgress.json"));
        }

        [Fact]
        public void FailedResultSaveSendsAReportAndStillLeaves()
        {
            Fights.Saved(Fights.Lich, prepare: () =>
            {
                // A match with no friend profile.
                Match(8, null);
                // From here every service request goes under /moved, which is where the report is
                // looked for.
                AbstractService.switchUrlTo(Host.GameHost.ServerUrl + "/moved");
            });
            TestGame.Run("call FightMain.OpenExitDialog", "call ConfirmDialog.confirm", "wait 5");
            Assert.Contains(GameServer.Received, r => r.path == "/moved/feedback" && r.body.Contains("Impossible save arena match : match Id : &#39;8&#39;"));
            Assert.Contains("[scene] MenuScene", TestGame.Printed);
        }

        [Fact]
        public void GivingUpOutsideAMatchSendsNothingAndGoesBackToTheMap()
        {
            Fights.Saved(Fights.Lich);
            TestGame.Run("call FightMain.OpenExitDialog", "call ConfirmDialog.confirm", "wait 5");
            Assert.DoesNotContain(GameServer.Received, r => r.path == "/friends/match_result");
            // Without a match the game returns to the campaign scene instead of the menu.
            Assert.Contains("[scene] CampaignScene", TestGame.Printed);
        }

        [Fact]
        public void FogMakesAHeroSingleTargetSpellHitARandomMonster()
        {
            // Event type 1 is put in front of the group in the room text; seed 2 fixes where the
            // hit lands.
            FightMain fight = Fights.Saved("\"fightEventType\":1," + Fights.Rats, 2);
            Assert.True(fight.fogAnimation.activeSelf);
            Assert.True(fight.fightEventImage.gameObject.activeSelf);
            // Alpha1 picks the first spell and the click aims at MonsterInFight#1.
            TestGame.Run("wait 3", "key Alpha1", "call MonsterInFight#1.OnMouseDown", "wait 1");
            // 30 is a rat's untouched life: slot 2 was not hit while slot 0 was.
            Assert.Equal(30, Fights.Life(Monsters, 2));
            Assert.True(Fights.Life(Monsters, 0) < 30);
        }

        [Fact]
        public void CrumblingHitsTheMarkedFightersAtTheNewCycleAndAKillWinsTheFightOnce()
        {
            FightMain fight = Fights.Saved("\"fightEventType\":2," + OneRat, 1, prepare: () =>
            {
                // The room's group is handed to FightModel so the damage percent applies to it.
                FightModel.Instance.monsterGroup = DungeonModel.Instance.getCurrentRoom().group;
                FightModel.Instance.damagePercentOnMonsterGroup = 90;
            });
            // A rat has 30 life; 90 percent off leaves 3.
            Assert.Equal(3, Fights.Life(Monsters, 0));
            Assert.True(Monk.targetedForCrumbling && Fights.Slot(Monsters, 0).targetedForCrumbling);
            // The potion ends the monk's turn; the crumbling at the new cycle then hits the marked
            // rat.
            TestGame.Run("wait 2", "call ItemObject#0.OnDoubleClick", "wait 8");
            Assert.Equal(0, Fights.Life(Monsters, 0));
            // The win is reported once even though the kill comes from the event.
            Assert.Single(TestGame.Printed.Split('\n'), l => l.StartsWith("fight won"));
            // Gold goes from 200 to 205.
            Assert.Contains("\"gold\":205", TestGame.File("player.json"));
        }

        [Fact]
        public void CamouflagedMonstersStayHiddenUntilTheirTurn()
        {
            FightMain fight = Fights.Saved("\"fightEventType\":3," + Fights.Lich);
            // The lich in slot 0 and the cultist in slot 2 both start with their images off.
            Assert.All(new[] { 0, 2 }, i => Assert.False(Fights.Slot(Monsters, i).fighterImage.enabled));
            Fights.Cast();
            TestGame.Run("wait 2.5");
            // The cultist has had its turn and is discovered; the lich has not yet played.
            Assert.True(Fights.Slot(Monsters, 2).isDiscovered);
            Assert.False(Fights.Slot(Monsters, 0).isDiscovered);
        }

        [Fact]
        public void SandStormHurtsTheFightersWithDebuffsAtTheNewCycle()
        {
            // Effect 14 saved on the monk as a debuff with three turns left.
            string weak = ",\"effectManager\":{\"effectAppliedList\":[{\"effectId\":14,\"name\":\"EFFECT_WEAKNESS\",\"isDebuff\":true,\"duration\":3,\"turnLeft\":3}]}";
            FightMain fight = Fights.Saved("\"fightEventType\":4," + Fights.Rats, team: Fights.Monk(110, weak));
            // This wait passes the first cycle before the life is read.
            TestGame.Run("wait 3.5");
            int life = Monk.getFighter().life;
            Fights.Cast();
            TestGame.Run("wait 3.5");
            // The next cycle costs the weakened monk 2 life, while the rat in slot 2, with no
            // debuff, keeps 30.
            Assert.Equal(life - 2, Monk.getFighter().life);
            Assert.Equal(30, Fights.Life(Monsters, 2));
            Assert.Contains("switch_char", fight.stormAnimation.GetComponent<Animator>().triggers);
        }

        [Fact]
        public void EventTalentPutsItsEffectOnInAFightWithAnEventAndTakesItOffWithout()
        {
            // Talent 3 at level 1 on the monk.
            string talent = ",\"talentLevelList\":[{\"talentId\":3,\"level\":1}]";
            Fights.Saved("\"fightEventType\":1," + Fights.Rats, team: Fights.Monk(110, talent));
            // With event 1 in the room, effect 22 is put on the monk.
            Assert.True(Monk.getEffectManager().hasEffect(22));
            // A second run without an event, with effect 22 already saved on the monk; it has to
            // be taken off.
            Fights.Saved(Fights.Rats, team: Fights.Monk(110, talent + ",\"effectManager\":{\"effectAppliedList\":[{\"effectId\":22,\"name\":\"EFFECT_GUARD\"}]}"));
            Assert.False(Monk.getEffectManager().hasEffect(22));
        }

        [Fact]
        public void MonsterSummonsIntoAFreeSlotAndTransformsInItsOwn()
        {
            // Monster 4 in slot 0 and monster 13 in slot 2, leaving slot 1 free.
            string group = "\"group\":{\"monsterInPositionList\":[{\"monsterId\":4,\"pos\":0},{\"monsterId\":13,\"pos\":2}]}";
            FightMain fight = Fights.Saved(group, 1, prepare: () => FightModel.Instance.damagePercentOnMonsterGroup = 60);
            Fights.Cast();
            TestGame.Run("wait 8");
            // Slot 1, free at the start, now holds a summoned rat, and slot 2 holds a stone golem.
            Assert.Equal("MONSTER_RAT", ((Monster)Fights.Slot(Monsters, 1).getFighter()).name);
            Assert.Equal("MONSTER_STONE_GOLEM", ((Monster)Fights.Slot(Monsters, 2).getFighter()).name);
            // Four fighters in the turn list: the monk and three monsters.
            Assert.Equal(4, FightModel.Instance.turnList.Count);
        }

        [Fact]
        public void GroupDialogShowsAtTheFightStartAndTheEndFightOneOnAWin()
        {
            string dialog = "\"dialog\":{\"dialogSentenceList\":[{\"side\":2,\"speaker\":\"MONSTER_1\",\"text\":\"DIALOG_RAT\"}],\"trigger\":";
            // TrimEnd strips both closing braces of OneRat so the dialog joins the group; the
            // trailing "1}}" gives the trigger and closes both again, and trigger 1 shows the
            // dialog at the start.
            FightMain fight = Fights.Saved(OneRat.TrimEnd('}') + "," + dialog + "1}}");
            Assert.Equal("DIALOG_RAT", fight.dialogModal.sentenceText.text);
            // Trigger 3 keeps the dialog hidden at the start and shows it after a win.
            fight = Fights.Saved(OneRat.TrimEnd('}') + "," + dialog + "3}}");
            Assert.False(fight.dialogModal.gameObject.activeSelf);
            Fights.PlayToTheEnd(fight);
            TestGame.Run("wait 2");
            Assert.True(fight.dialogModal.gameObject.activeSelf);
            // Moving past the last sentence saves the dialog as viewed in player.json.
            TestGame.Run("call DialogModal.next");
            Assert.Contains("\"dialogAlreadyViewed\":[\"DIALOG_RAT\"]", TestGame.File("player.json"));
        }

        [Fact]
        public void QuestUnlocksTheHerosLockedSpellsAtItsTurnAndSavesTheTeam()
        {
            // Quest number 3 in the saved run instead of the default 1.
            FightMain fight = Fights.Saved(Fights.Lich, quest: "3");
            // Spells 1 and 2 are unlocked in the model, saved in team.json and shown as the third
            // spell button.
            Assert.Equal(new List<int> { 1, 2 }, ((Warrior)Monk.getFighter()).unlockedSpell);
            Assert.Contains("\"unlockedSpell\":[1,2]", TestGame.File("team.json"));
            Assert.True(Monk.GetComponent<CharInFight>().spellList[2].activeSelf);
        }
    }
}
