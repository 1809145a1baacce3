/*
 * Checks the hero side of the game. On the equipment screen, loaded from a hand-written save,
 * clicks, confirms, drags and drops equip, refuse, unequip or use items, and the result is read
 * back from team.json and inventory.json. The Warrior rules for experience, talents, base stats,
 * cloning, equip places and resistances are checked too. Open writes the save before
 * EquipmentScene starts, and Hero builds warriors through TeamService.newWarrior and refreshes
 * their stats. Saved, Equipped, Held and Stats read the state back. Tests of Warrior rules alone
 * start CreditsScene and work on heroes in memory.
 */
using System;
using System.IO;
using System.Linq;
using LitJson;
using Xunit;

namespace Game.Tests
{
    public class HeroTests
    {
        // A save by hand: the heroes (made as the game makes them) and the inventory (id, count, id, count, ...).
        static void Open(Func<Warrior[]> heroes, params int[] items)
        {
            // Runs in the start callback, so the files exist before EquipmentScene reads them.
            TestGame.Start("EquipmentScene", dir => {
                var inventory = new Inventory();
                // items must hold id, count pairs.
                for (int i = 0; i < items.Length; i += 2) inventory.itemList.Add(new ItemInventory(items[i], items[i + 1]));
                var team = new Team();
                team.warriorList.AddRange(heroes());
                // 100 gold and quest 3 in the player file.
                File.WriteAllText(Path.Combine(dir, "player.json"), "{\"gold\":100,\"currentQuestNumber\":3}");
                File.WriteAllText(Path.Combine(dir, "inventory.json"), JsonMapper.ToJson(inventory));
                File.WriteAllText(Path.Combine(dir, "team.json"), JsonMapper.ToJson(team));
            });
            TestGame.Run("wait 0.5");
        }

        // a hero with talents (id, level, ...) and equipment (item ids at their places)
        static Warrior Hero(int classe, int level, int position, int[] talents = null, params int[] equipment)
        {
            Warrior w = TeamService.newWarrior(classe, level, position);
            // talents must hold id, level pairs.
            for (int i = 0; talents != null && i < talents.Length; i += 2) w.talentLevelList.Add(new TalentLevel(talents[i], talents[i + 1]));
            // Each item goes to the place the item data gives it.
            foreach (int id in equipment) w.equipement.Add(new ItemOnChar(id, GameModel.Instance.getItem(id).place));
            // Stats are refreshed after talents and equipment so both count in them.
            w.RefreshStats();
            return w;
        }

        static Warrior Saved(int index) { return JsonMapper.ToObject<Team>(TestGame.File("team.json")).warriorList[index]; }
        static int[] Equipped(int index) { return Saved(index).equipement.Select(e => e.itemId).ToArray(); }
        static int Held(int id)
        {
            ItemInventory item = JsonMapper.ToObject<Inventory>(TestGame.File("inventory.json")).itemList.FirstOrDefault(i => i.itemId == id);
            // 0 when the item is no longer in the saved inventory.
            return item == null ? 0 : item.number;
        }
        /// <summary>
        /// The equipment screen's stats line, which the tests search as "name value".
        /// </summary>
        static string Stats() { return PlayerModel.Instance.equipmentMain.statsText.text; }

        [Fact]
        public void ADoubleClickOrAConfirmEquipsItemsOnTwoHeroesWithTheirStats()
        {
            // A level 1 class 0 hero and a level 3 class 2 hero; the bag holds two of item 1 and
            // one each of 105 and 201.
            Open(() => new[] { Hero(0, 1, 1), Hero(2, 3, 3) }, 1, 2, 105, 1, 201, 1);
            // Two presses half a second apart do not equip: damage is still 10.
            TestGame.Run("call ItemObject#1.OnPointerDown", "wait 0.5", "call ItemObject#1.OnPointerDown");
            Assert.Contains("damage 10 ", Stats());
            // A press right after the last one equips item 105: damage goes from 10 to 22.
            TestGame.Run("call ItemObject#1.OnPointerDown");
            Assert.Contains("damage 22 ", Stats());
            Assert.Equal(new[] { 105 }, Equipped(0));
            Assert.Equal(0, Held(105));
            // Hero 1 is selected and the shield 201 confirmed; its block of 20 is saved.
            TestGame.Run("call EquipmentMain.selectWarrior 1", "call ItemObject#1.validateAction");
            Assert.EndsWith("block 20", Stats());
            Assert.Equal(new[] { 201 }, Equipped(1));
            Assert.Equal(20, Saved(1).block);
            Assert.Equal(0, Held(201));
        }

        [Fact]
        public void AnItemDroppedOnAWrongSlotIsRefusedAndOnItsOwnSlotEquipped()
        {
            Open(() => new[] { Hero(0, 1, 1) }, 202, 1);
            // ItemObjectOnChar#0 is the weapon slot, as the printed refusal names.
            TestGame.Run("call ItemObject#0.OnBeginDrag", "call ItemObjectOnChar#0.OnDrop", "call ItemObject#0.OnEndDrag");
            Assert.Contains("can't equip ITEM_HELMET_1_1 at WEAPON", TestGame.Printed);
            Assert.Equal("You can't equip this item here", PlayerModel.Instance.equipmentMain.infoContainer.infoText.text);
            Assert.Empty(Equipped(0));
            Assert.Equal(1, Held(202));
            // Slot #2 takes the helmet, and armor shows 7.
            TestGame.Run("call ItemObject#0.OnBeginDrag", "call ItemObjectOnChar#2.OnDrop", "call ItemObject#0.OnEndDrag");
            Assert.Equal(new[] { 202 }, Equipped(0));
            Assert.Equal(0, Held(202));
            Assert.Contains("armor 7 ", Stats());
        }

        [Fact]
        public void ConfirmingAnEquippedSlotUnequipsItAndTheTalentItNeededStops()
        {
            // knight level 3 in the front line (guard: armor +2), talent 8 at level 2 (life +10 a level with a shield)
            Open(() => new[] { Hero(2, 3, 0, new[] { 8, 2 }, 201, 202) });
            Assert.Equal("life 180/180 mana 46/46 stamina 46/46 damage 14 magicDamage 7 armor 16 magicArmor 7 block 20", Stats());
            TestGame.Run("call ItemObject#0.validateAction");
            // Taking 201 off drops block from 20 to 15 and life from 180 to 160, the talent's 2 ×
            // 10 with a shield.
            Assert.Equal("life 160/160 mana 46/46 stamina 46/46 damage 14 magicDamage 7 armor 16 magicArmor 7 block 15", Stats());
            Assert.Equal(new[] { 202 }, Equipped(0));
            Assert.Equal(1, Held(201));
        }

        [Fact]
        public void ATwoHandedWeaponSendsTheShieldBackAndBlocksTheLeftHand()
        {
            // Knight with the shield 201 on and the spear 102 in the bag.
            Open(() => new[] { Hero(2, 3, 0, null, 201) }, 102, 1);
            // Confirming the spear sends the shield back to the bag.
            TestGame.Run("call ItemObject#0.validateAction");
            Assert.Equal(new[] { 102 }, Equipped(0));
            Assert.Equal(1, Held(201));
            // The shield, now first in the bag, is refused at the blocked left hand.
            TestGame.Run("call ItemObject#0.validateAction");
            Assert.Contains("can't equip ITEM_SHIELD_1_0 at LEFT_HAND", TestGame.Printed);
            Assert.Equal(new[] { 102 }, Equipped(0));
            Assert.Equal(1, Held(201));
        }

        [Fact]
        public void APotionHealsUpToTheMaximumAndIsUsedUp()
        {
            // A level 3 class 2 hero at 160 life, lowered by 40 to 120; the bag holds two of item
            // 1 and one of item 2.
            Open(() => { Warrior w = Hero(2, 3, 0); w.life -= 40; return new[] { w }; }, 1, 2, 2, 1);
            TestGame.Run("call ItemObject#0.OnBeginDrag", "call CharacterPortrait.OnDrop");
            // Item 1 gives +30 here: 120 -> 150.
            Assert.Contains("ITEM_POTION_1 used on char_2 : life 120 -> 150", TestGame.Printed);
            Assert.Equal(1, Held(1));
            Assert.Equal(150, Saved(0).life);
            // Item 2 stops at the maximum of 160.
            TestGame.Run("call ItemObject#1.validateAction");
            Assert.Equal(160, Saved(0).life);
            Assert.Equal(0, Held(2));
        }

        [Fact]
        public void AnEquippedSlotComparedOnceLosesItsHoverWhenLeft()
        {
            Open(() => new[] { Hero(2, 3, 0, null, 201) }, 209, 1);
            ItemObject[] slots = UnityEngine.Object.FindObjectsOfType<ItemObject>();
            // worn is the equipped shield, and the EQUIP object is the one in the bag.
            ItemObject worn = slots.First(o => o.itemInSceneType == ItemInScene.UNEQUIP);
            slots.First(o => o.itemInSceneType == ItemInScene.EQUIP).OnPointerEnter(null);
            TestGame.Run("key LeftShift", "wait 0.1"); // Shift shows the worn shield beside the one in the bag, then is let go
            // After the comparison the worn slot shows the hover sprite.
            Assert.Equal("sprites/item_container_hover", worn.container.GetComponent<UnityEngine.UI.Image>().sprite.path);
            worn.OnPointerEnter(null);
            worn.OnPointerExit(null);
            // Entering and leaving the worn slot clears it.
            Assert.Equal("sprites/item_container", worn.container.GetComponent<UnityEngine.UI.Image>().sprite.path);
        }

        [Fact]
        public void AnEquippedSlotDraggedAndLetGoIsShownAgain()
        {
            Open(() => new[] { Hero(2, 3, 0, null, 201) });
            TestGame.Run("call ItemObject#0.OnBeginDrag", "call ItemObject#0.OnEndDrag");
            // Slot 1 of the equipped list, which holds the shield, shows again.
            Assert.True(PlayerModel.Instance.equipmentMain.equippedSlotList[1].itemObject.activeSelf);
        }

        [Fact]
        public void ExperienceRaisesOneLevelAtEachThresholdWithTwoTalentPoints()
        {
            Open(() => new[] { Hero(0, 1, 1) });
            Warrior w = PlayerModel.Instance.team.warriorList[0];
            // 99 exp is short of level 2.
            w.winExp(99);
            Assert.Equal(1, w.level);
            w.winExp(1);
            // The 100th exp gives level 2, two talent points and a max life of 120, with life
            // raised to it.
            Assert.Equal(new[] { 2, 2, 120, 120 }, new[] { w.level, w.talentPoints, w.life, w.maxLife });
            w.winExp(1000);
            // 1000 more reaches level 5 with 8 points and 1100 exp in all.
            Assert.Equal(new[] { 5, 8, 1100 }, new[] { w.level, w.talentPoints, w.exp });
            w.level = ExpCalculator.MAX_LEVEL;
            w.winExp(500);
            // At the max level exp does not grow.
            Assert.Equal(1100, w.exp);
        }

        [Fact]
        public void LevelProgressCountsOnlyTheExperienceWonInTheLevel()
        {
            TestGame.Start("CreditsScene");
            Warrior w = Hero(0, 2, 1);
            Assert.Equal(0f, w.getCurrentExpPourcent());
            w.winExp(100);
            // A fresh level 2 hero is at 0, and 100 more exp fills half the level.
            Assert.Equal(0.5f, w.getCurrentExpPourcent());
        }

        [Fact]
        public void BaseStatsAreTheClassAtTheHerosLevelAndLeaveTheHeroAsItIs()
        {
            TestGame.Start("CreditsScene");
            Warrior w = Hero(2, 3, 0, null, 201);
            w.life -= 40;
            ObjectWithCaract stats = w.getBaseStats();
            // Base stats give the class life of 160 while the hero keeps its 120.
            Assert.Equal(new[] { 160, 120 }, new[] { stats.life, w.life });
        }

        [Fact]
        public void ACloneHasItsOwnEquipmentEffectsAndTalents()
        {
            TestGame.Start("CreditsScene");
            Warrior w = Hero(2, 3, 0, new[] { 8, 1 }, 201);
            Warrior clone = w.Clone();
            // Talent 8 at level 1 has put effect 22 on.
            Assert.True(clone.effectManager.hasEffect(22) && clone.equipement.Count == 1);
            clone.equipement.Clear();
            clone.effectManager.removeAll();
            clone.upgradeTalent(8);
            // Clearing or upgrading the clone leaves the original with one item, one effect and
            // talent 8 at level 1.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { w.equipement.Count, w.effectManager.effectAppliedList.Count, w.getLevelOfTalent(8) });
        }

        [Fact]
        public void TalentsNeedTheirRequiredTalentsAtMaximumAndCostAPointALevel()
        {
            Open(() => new[] { Hero(0, 3, 1) });
            Warrior w = PlayerModel.Instance.team.warriorList[0];
            // Talent 1 stays closed while talent 0 is below its maximum.
            Assert.False(w.canUpgradeTalent(1));
            for (int i = 0; i < 3; i++) w.upgradeTalent(0);
            Assert.False(w.canUpgradeTalent(0));
            Assert.True(w.canUpgradeTalent(1));
            w.upgradeTalent(1);
            // The second upgrade of talent 1 leaves it at level 1, with the 4 points of a level 3
            // hero all spent.
            w.upgradeTalent(1);
            Assert.Equal(new[] { 0, 3, 1 }, new[] { w.talentPoints, w.getLevelOfTalent(0), w.getLevelOfTalent(1) });
            // These talents give spell 0 a spellDmg bonus of 2 and spell 1 none.
            Assert.Equal(2, TalentsUtil.getBonusInTalentForSpell("spellDmg", w.talentLevelList, 0));
            Assert.Equal(0, TalentsUtil.getBonusInTalentForSpell("spellDmg", w.talentLevelList, 1));
            Assert.False(TalentsUtil.hasUnlockSkill(w.talentLevelList, 1));
            w.RefreshStats();
            // RefreshStats brings the talents into max life: 160.
            Assert.Equal(160, w.maxLife);
        }

        [Fact]
        public void EquipRulesFollowThePlaceTheHandsAndTheSkills()
        {
            TestGame.Start("CreditsScene");
            Item sword = GameModel.Instance.getItem(105), spear = GameModel.Instance.getItem(102), potion = GameModel.Instance.getItem(1);
            // The same class 5 hero with the sword 105; the second has talent 22.
            Warrior duelist = Hero(5, 5, 0, null, 105), ambidextrous = Hero(5, 5, 0, new[] { 22, 1 }, 105);
            Assert.True(duelist.canEquipItemAtPlace(sword, Place.WEAPON));
            Assert.False(duelist.canEquipItemAtPlace(sword, Place.LEFT_HAND));
            Assert.False(duelist.canEquipItemAtPlace(sword, Place.HEAD));
            Assert.False(duelist.canEquipItemAtPlace(potion, Place.UNDEFINED));
            // Talent 22 lets the sword go in the left hand, but not the spear.
            Assert.True(ambidextrous.canEquipItemAtPlace(sword, Place.LEFT_HAND));
            Assert.False(ambidextrous.canEquipItemAtPlace(spear, Place.LEFT_HAND));
            // Item 106 blocks the left hand unless talent 18 is taken; the sword 105 does not
            // block it.
            Assert.True(Hero(4, 5, 0, null, 106).isLeftHandBlocked());
            Assert.False(Hero(4, 5, 0, new[] { 18, 1 }, 106).isLeftHandBlocked());
            Assert.False(Hero(4, 5, 0, null, 105).isLeftHandBlocked());
        }

        [Fact]
        public void ResistancesComeFromTheClassAndTheTalents()
        {
            TestGame.Start("CreditsScene");
            Effect weakness = EffectManager.getEffect(14);
            // Class 1 refuses effect 14, both through the hero and through its effect manager.
            Assert.False(Hero(1, 1, 0).canApplyEffect(weakness));
            Assert.False(Hero(1, 1, 0).effectManager.canApplyEffect(14));
            Assert.True(Hero(0, 1, 0).canApplyEffect(weakness));
            // Class 0 accepts it, but not with talent 3 taken.
            Assert.False(Hero(0, 5, 0, new[] { 3, 1 }).canApplyEffect(weakness));
        }
    }
}
