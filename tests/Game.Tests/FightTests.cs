/*
 * Fights holds the shared setup: it builds a fight either from the scene's own test fight or from
 * a run written to disk and resumed through the splash screen, and it has helpers to describe a
 * monk, read a slot, and cast or play out turns. FightTests checks turn order, targeting, casting,
 * monster choices, effects at turn start, win and loss, and, through Hit, the damage rules of
 * SpellManager.ApplySpell. Both rely on FightModel.Instance.fightMain pointing at the last loaded
 * fight. Both also rely on UnityEngine.Random being seeded before the scene, so the damage numbers
 * and monster choices repeat.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Starts fights: the scene's own test fight, or one prepared from a dungeon in progress.</summary>
    public static class Fights
    {
        /// <summary>
        /// Monster 1 in slots 0 and 2 with slot 1 empty; the tests read each at 30 life.
        /// </summary>
        public const string Rats = "\"group\":{\"monsterInPositionList\":[{\"monsterId\":1,\"pos\":0},{\"monsterId\":1,\"pos\":2}]}";
        /// <summary>
        /// Loads as MONSTER_LICH#0 in slot 0 and MONSTER_CULTIST#2 in slot 2, the names the tests
        /// assert.
        /// </summary>
        public const string Lich = "\"group\":{\"monsterInPositionList\":[{\"monsterId\":7,\"pos\":0},{\"monsterId\":6,\"pos\":2}]}";

        public static FightMain Test()
        {
            // The seed is set in the start callback, before the scene runs, so the test fight
            // repeats.
            TestGame.Start("FightScene", dir => UnityEngine.Random.InitState(1));
            TestGame.Run("wait 1.5");
            return FightModel.Instance.fightMain;
        }

        // The saved run goes through the splash's play button, as a player would resume it; the fight is then loaded
        // for the room the team stands in (the exploration screen, which loads it in the game, is not in the code).
        public static FightMain Saved(string room, int seed = 1, string team = null, string run = "", Action prepare = null, string quest = "1")
        {
            TestGame.Start("SplashScene", dir =>
            {
                // Every saved run starts with 200 gold and two of item 1; later asserts count from
                // these.
                File.WriteAllText(Path.Combine(dir, "player.json"), "{\"gold\":200,\"onlineProfile\":{\"playerName\":\"P\",\"savedOnline\":true}}");
                File.WriteAllText(Path.Combine(dir, "inventory.json"), "{\"itemList\":[{\"itemId\":1,\"number\":2}]}");
                if (team != null) File.WriteAllText(Path.Combine(dir, "team.json"), "{\"warriorList\":[" + team + "]}");
                // room is spliced in as room 0 after roomId, and run after questNumber, so both
                // must be JSON members: room without a leading comma, run with one.
                File.WriteAllText(Path.Combine(dir, "dungeonInProgress.json"),
                    "{\"dungeon\":{\"theme\":2,\"roomList\":[{\"roomId\":0," + room + "}]},\"questNumber\":" + quest + run + "}");
            });
            // Waits on the splash, then resumes the saved run as the play button does.
            TestGame.Run("wait 8", "call SplashMain.OnPlayButtonClick", "wait 1");
            // prepare runs after the run is loaded, so it can reach the current room and the
            // models, and before the fight scene reads them.
            prepare?.Invoke();
            // Seeding right before the scene load fixes the fight's random draws, whatever the
            // splash or prepare used.
            UnityEngine.Random.InitState(seed);
            TestGame.Run("scene FightScene", "wait 1.5");
            return FightModel.Instance.fightMain;
        }

        public static string Monk(int life = 110, string more = "")
        {
            // Full life by default (110 of 110); more is appended inside the object, so it must
            // start with a comma.
            return "{\"position\":1,\"classeId\":0,\"level\":1,\"life\":" + life + ",\"maxLife\":110,\"mana\":40,\"maxMana\":40,\"stamina\":40,\"maxStamina\":40,"
                + "\"damage\":10,\"armor\":5,\"parade\":10,\"speed\":10" + more + "}";
        }

        /// <summary>
        /// i indexes the scene's slot list, not the turn order.
        /// </summary>
        public static Fighter Slot(List<GameObject> slots, int i) => slots[i].GetComponent<Fighter>();
        public static int Life(List<GameObject> slots, int i) => Slot(slots, i).getFighter().life;

        // the hero playing casts its first spell on the first monster it may target
        public static void Cast()
        {
            TestGame.Run("key Alpha1");
            foreach (GameObject go in FightModel.Instance.fightMain.monsterObjectList)
                if (go.GetComponent<Fighter>().targetType != TargetType.NO_TARGET) { go.GetComponent<Fighter>().OnMouseDown(); break; }
        }

        // plays the heroes' turns with their first spell until the fight ends
        public static void PlayToTheEnd(FightMain fight)
        {
            // At most 300 one-second rounds, stopping once the win or game-over window shows.
            for (int i = 0; i < 300 && !fight.endFightWindow.activeInHierarchy && !fight.gameOverWindow.activeSelf; i++)
            {
                // Casts only for a hero that has not yet played this turn; monster turns are left
                // to the game.
                if (fight.launcher != null && !fight.launcher.isAMonster() && !fight.launcher.hasPlayedThisTurn) Cast();
                TestGame.Run("wait 1");
            }
        }
    }

    public class FightTests
    {
        static List<GameObject> Heroes => FightModel.Instance.fightMain.characterObjectList;
        static List<GameObject> Monsters => FightModel.Instance.fightMain.monsterObjectList;

        [Fact]
        public void TestFightStartsWithHeroesAndMonstersInTheirSlotsAndTheFastestPlays()
        {
            FightMain fight = Fights.Test();
            // Heroes fill slots 1, 2 and 4 of five, and monsters fill 0 to 2 of six.
            Assert.Equal(new[] { 1, 2, 4 }, Enumerable.Range(0, 5).Where(i => Heroes[i].activeSelf));
            Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 6).Where(i => Monsters[i].activeSelf));
            // The turn bar lists the heroes first, then the monsters.
            Assert.Equal("mage > necromancer > pirate > MONSTER_DEMON#0 > MONSTER_WARLOCK#2 > MONSTER_GARGOYLE#1", fight.turnContainer.turnText.text);
            Assert.Same(FightModel.Instance.turnList[0], fight.launcher);
            Assert.True(Heroes[1].GetComponent<CharInFight>().spellList[0].activeSelf);
            Assert.Contains("turn of mage", TestGame.Printed);
        }

        [Fact]
        public void HeroChoosesASpellItsTargetsAreMarkedAndAClickCastsItThenTheNextFighterPlays()
        {
            FightMain fight = Fights.Test();
            Warrior mage = (Warrior)fight.launcher.getFighter();
            int mana = mage.mana;
            TestGame.Run("key Alpha1");
            Assert.Equal("SPELL_FIREBALL", fight.selectedSpell.name);
            // All three monsters can be picked by the fireball; the hero in slot 2 cannot.
            Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(TargetType.SINGLE_TARGET, Fights.Slot(Monsters, i).targetType));
            Assert.Equal(TargetType.NO_TARGET, Fights.Slot(Heroes, 2).targetType);
            TestGame.Run("call MonsterInFight#0.OnMouseDown", "wait 2");
            // The demon starts at 160, and the history line below carries the loss worked out from
            // that start.
            Assert.True(Fights.Life(Monsters, 0) < 160);
            // The fireball costs 5 mana.
            Assert.Equal(mana - 5, mage.mana);
            Assert.StartsWith("mage : SPELL_FIREBALL -> MONSTER_DEMON#0 -" + (160 - Fights.Life(Monsters, 0)), FightModel.Instance.historyTurnList[0].getText());
            Assert.Equal("necromancer", fight.launcher.getName());
        }

        [Fact]
        public void AreaSpellOnOneLineHitsOnlyTheLineClicked()
        {
            FightMain fight = Fights.Test();
            // Alpha3 selects an area spell.
            TestGame.Run("key Alpha3");
            Assert.Equal(TargetType.MULTI_TARGET, Fights.Slot(Monsters, 1).targetType);
            TestGame.Run("call MonsterInFight#0.OnMouseDown", "wait 2");
            // Slots 0 and 2 start at 160 and 130 and both lose life; slot 1 keeps its 200.
            Assert.True(Fights.Life(Monsters, 0) < 160 && Fights.Life(Monsters, 2) < 130);
            Assert.Equal(200, Fights.Life(Monsters, 1));
        }

        [Fact]
        public void MonsterTurnLaunchesOneOfItsSpellsOnAHero()
        {
            FightMain fight = Fights.Saved(Fights.Lich);
            Fights.Cast();
            // Waits through the cultist's turn, which comes after the monk's and before the
            // lich's.
            TestGame.Run("wait 4.8");
            Assert.Contains("MONSTER_CULTIST#2 chooses SPELL_DARK_BOLT on monk", TestGame.Printed);
            Assert.Equal("MONSTER_CULTIST#2 : SPELL_DARK_BOLT -> monk -15", FightModel.Instance.historyTurnList[1].getText());
            // The monk goes from 110 to 95, the 15 of the dark bolt.
            Assert.Equal(95, Fights.Life(Heroes, 1));
            Assert.Equal("MONSTER_LICH#0", fight.launcher.getName());
        }

        [Fact]
        public void ChannelledSpellIsStoredThenReleasedAtTheMonstersNextTurn()
        {
            FightMain fight = Fights.Saved(Fights.Lich);
            Fights.Cast();
            TestGame.Run("wait 6");
            Fighter lich = Fights.Slot(Monsters, 0);
            // The lich stores 43 instead of hitting, so the monk still has 95.
            Assert.Equal(43, lich.spellChanneling);
            Assert.Equal(95, Fights.Life(Heroes, 1));
            Fights.Cast();
            TestGame.Run("wait 5");
            // At the lich's next turn the store is emptied into SPELL_DARK_STORM on the monk.
            Assert.Equal(0, lich.spellChanneling);
            Assert.Contains("MONSTER_LICH#0 : SPELL_DARK_STORM -> monk -", FightModel.Instance.historyTurnList.Last().getText());
        }

        [Fact]
        public void EffectsActAtTheStartOfTheTurnAndABlockingOnePassesIt()
        {
            // Poison and sleep saved on the monk; the sleep blocks its turn and has two turns
            // left.
            string effects = ",\"effectManager\":{\"effectAppliedList\":[{\"effectId\":4,\"name\":\"EFFECT_POISON\",\"isDebuff\":true,\"duration\":3,\"damagePerTurn\":3,\"level\":2,\"turnLeft\":3},"
                + "{\"effectId\":10,\"name\":\"EFFECT_SLEEP\",\"isDebuff\":true,\"blockTurn\":true,\"duration\":2,\"level\":1,\"turnLeft\":2}]}";
            FightMain fight = Fights.Saved(Fights.Lich, team: Fights.Monk(110, effects));
            // Life is 110 - 6 = 104 when the fight opens, so the poison has already acted on the
            // first turn.
            Assert.Equal(104, Fights.Life(Heroes, 1));
            Assert.Equal("monk is blocked by EFFECT_SLEEP", FightModel.Instance.historyTurnList[0].getText());
            TestGame.Run("wait 1.5");
            Assert.True(fight.launcher.isAMonster());
            // The blocked turn used one of the two sleep turns.
            Assert.Equal(1, Fights.Slot(Heroes, 1).getEffectManager().getAppliedEffect(10).turnLeft);
        }

        [Fact]
        public void WinGivesTheGroupsExperienceAndGoldSavesThemAndContinueLeavesForTheExploration()
        {
            FightMain fight = Fights.Test();
            Fights.PlayToTheEnd(fight);
            TestGame.Run("wait 2");
            WinWindow win = fight.endFightWindow.GetComponent<WinWindow>();
            Assert.Equal("+480", win.expText.text);
            // +95 is shown, and 295 is saved.
            Assert.Equal("+95", win.goldText.text);
            Assert.Contains("\"gold\":295", TestGame.File("player.json"));
            // Each warrior in the saved team holds 10980 exp.
            Assert.All(LitJson.JsonMapper.ToObject<Team>(TestGame.File("team.json")).warriorList, w => Assert.Equal(10980, w.exp));
            TestGame.Run("call WinWindow.continueFight", "wait 1");
            Assert.Contains("[scene] ExplorationScene", TestGame.Printed);
        }

        [Fact]
        public void LossInASavedRunShowsTheGameOverAndClearsTheRun()
        {
            FightMain fight = Fights.Saved(Fights.Lich);
            // The turn bar has only the monk as a hero, so its death is the loss.
            Assert.Equal("monk > MONSTER_CULTIST#2 > MONSTER_LICH#0", fight.turnContainer.turnText.text);
            Fights.PlayToTheEnd(fight);
            Assert.True(fight.gameOverWindow.activeSelf);
            Assert.Equal(0, Fights.Life(Heroes, 1));
            // The run is cleared on disk before the exit.
            Assert.Contains("\"dungeon\":null", TestGame.File("dungeonInProgress.json"));
            TestGame.Run("call GameOverWindow.exit", "wait 5");
            Assert.Contains("[scene] CampaignScene", TestGame.Printed);
        }

        // one cast of the spell by a on b, with a's damage and crit chance and b's armor, parry and block as given
        static string Hit(int spellId, Fighter a, Fighter b, int damage, int crit, int armor, int parade = 0, int block = 0)
        {
            ObjectWithCaract x = a.getFighter(), y = b.getFighter();
            // Talents are cleared so no talent bonus changes the numbers.
            x.talentLevelList = new List<TalentLevel>();
            // Physical and magic damage share one value, as do the two armors, so both kinds of
            // spell read the same inputs.
            x.damage = x.magicDamage = damage;
            x.critical = crit;
            y.armor = y.magicArmor = armor;
            y.parade = parade;
            y.block = block;
            // ApplySpell fills these lists with one entry per target; with one target only index 0
            // is read.
            List<int> result = new List<int>();
            List<bool> crits = new List<bool>(), parried = new List<bool>(), blocked = new List<bool>();
            SpellManager.ApplySpell(GameModel.Instance.spellList[spellId], a, new List<Fighter> { b }, new List<int> { b.position }, result, crits, parried, blocked);
            // The amount followed by its flags, e.g. "11 parried".
            return result[0] + (crits[0] ? " crit" : "") + (parried[0] ? " parried" : "") + (blocked[0] ? " blocked" : "");
        }

        [Fact]
        public void DamageIsTheSpellsAndTheLaunchersLessArmorHalvedByAParryStoppedByABlock()
        {
            Fights.Test();
            Fighter pirate = Fights.Slot(Heroes, 4), demon = Fights.Slot(Monsters, 0);
            // With spell 27, damage 20 against armor 4 gives 26, taking the demon from 160 to 134.
            Assert.Equal("26", Hit(27, pirate, demon, 20, 0, 4));
            Assert.Equal(134, demon.getFighter().life);
            // A parry chance of 100 cuts it to 11.
            Assert.Equal("11 parried", Hit(27, pirate, demon, 20, 0, 4, 100));
            // A block chance of 100 stops it at 0.
            Assert.Equal("0 blocked", Hit(27, pirate, demon, 20, 0, 4, 0, 100));
            // Armor 500 still lets 1 through.
            Assert.Equal("1", Hit(27, pirate, demon, 20, 0, 500));
            // A crit chance of 100 with no armor gives 45.
            Assert.Equal("45 crit", Hit(27, pirate, demon, 20, 100, 0));
        }

        [Fact]
        public void MagicIgnoresParryAndBlockHealsGoUpAndTheCastIsPaid()
        {
            Fights.Test();
            Fighter mage = Fights.Slot(Heroes, 1), pirate = Fights.Slot(Heroes, 4);
            int mana = mage.getFighter().mana, stamina = pirate.getFighter().stamina;
            // Spell 21 deals 28 although parry and block are both at 100.
            Assert.Equal("28", Hit(21, mage, Fights.Slot(Monsters, 0), 20, 0, 4, 100, 100));
            Assert.Equal(mana - 5, mage.getFighter().mana);
            mage.getFighter().life = 100;
            // A heal comes back as a negative amount: -25 lifts the mage from 100 to 125.
            Assert.Equal("-25", Hit(29, pirate, mage, 20, 0, 0));
            Assert.Equal(125, mage.getFighter().life);
            // The pirate pays 10 stamina for it.
            Assert.Equal(stamina - 10, pirate.getFighter().stamina);
        }

        [Fact]
        public void MonsterAimsAtTheMostWoundedFrontHeroAndMendsAWoundedAlly()
        {
            FightMain fight = Fights.Test();
            MonsterInFight warlock = Monsters[2].GetComponent<MonsterInFight>();
            Fights.Slot(Heroes, 1).getFighter().life = 10;
            Fights.Slot(Heroes, 4).getFighter().life = 100;
            // With slot 1 at 10 life and slot 4 at 100, spell 39 still picks the hero in slot 4.
            Assert.Same(Heroes[4], IAManager.chooseTargets(warlock, GameModel.Instance.spellList[39], Monsters).Single());
            // While no monster is hurt the warlock does not choose the mend.
            Assert.NotEqual("SPELL_MEND", IAManager.chooseSpell(warlock, Monsters).name);
            Fights.Slot(Monsters, 1).getFighter().life = 90;
            Fights.Slot(Monsters, 0).getFighter().life = 50;
            // With allies at 90 and 50 life it chooses SPELL_MEND.
            Assert.Equal("SPELL_MEND", IAManager.chooseSpell(warlock, Monsters).name);
            // Spell 40 goes to slot 0, the ally at 50.
            Assert.Same(Monsters[0], IAManager.chooseTargets(warlock, GameModel.Instance.spellList[40], Monsters).Single());
        }
    }
}
