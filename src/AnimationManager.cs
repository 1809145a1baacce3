/*
 * Plays the visible part of a cast and then ends the turn. It sets the launcher's animator, starts
 * the optional spell animation and projectile, and shows at most one area object. It then walks
 * SpellManager.lastTargetList, whose entries line up by index with resultList and the three flag
 * lists, so callers must fill that list in the same order first. After the targets' and launcher's
 * sliders refresh, the next turn is forced after ANIMATION_DURATION, plus half a second when a
 * monster summons or transforms.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a cast (launcher's animation, spell animation, projectile, area, numbers and hits on the
/// targets SpellManager has just hit) and then ends the turn.
/// </summary>
public class AnimationManager
{
    public const float ANIMATION_DURATION = 1f;

    public static void playAnimation(Spell spell, Fighter launcher, List<int> positionList, List<int> resultList, List<bool> isCriticalList, List<bool> isParadedList, List<bool> isBlockedList)
    {
        FightMain fightMain = FightModel.Instance.fightMain;
        launcher.getAnimator().SetInteger("spellId", spell.spellId);
        // Buff spells fire the "cast" trigger and every other spell fires "attack"; spellId is set
        // first so the parameter is already in place when the trigger fires.
        launcher.getAnimator().SetTrigger(spell.isBuffSpell() ? "cast" : "attack");
        if (fightMain.currentSpellAnimation != null) fightMain.currentSpellAnimation.play(spell);
        // The bounds check means a negative projectile index such as -1, or one past the list,
        // shows no projectile.
        if (spell.projectile >= 0 && spell.projectile < fightMain.projectileList.Count)
        {
            fightMain.projectileList[spell.projectile].SetActive(true);
        }
        // The two area objects exclude each other: a hero's area spell shows the one over the
        // monsters, and a monster's area spell shows the one over the characters.
        fightMain.aoeMonsterObject.SetActive(!spell.isSingleTarget() && !spell.isBuffSpell() && !launcher.isAMonster());
        fightMain.aoeCharacterObject.SetActive(!spell.isSingleTarget() && !spell.isBuffSpell() && launcher.isAMonster());

        List<Fighter> targetList = SpellManager.lastTargetList;
        // The loop stops at the shorter of the results and the targets, so the three flag lists
        // must be at least as long as resultList.
        for (int i = 0; i < resultList.Count && i < targetList.Count; i++)
        {
            Fighter target = targetList[i];
            // Empty slots are skipped but keep their index, so result i still belongs to target i.
            if (target.getFighter() == null)
            {
                continue;
            }
            // A zero result with no parry or block shows no number at all.
            if (resultList[i] != 0 || isParadedList[i] || isBlockedList[i])
            {
                target.prepareDisplayDamageAndEffect(resultList[i], isCriticalList[i], isParadedList[i]);
            }
            // Example: 15 shows a number and a hit; 0 when parried shows both; -10 shows a number
            // but only refreshes the sliders, with no hit animation.
            if (resultList[i] > 0 || isBlockedList[i] || isParadedList[i])
            {
                target.getHittedWithDelay(spell.getDamageType());
            }
            else
            {
                target.refreshSliders();
            }
        }
        launcher.refreshSliders();

        float delay = ANIMATION_DURATION;
        // Only monsters summon or transform here, and the extra half second lets the delayed
        // transformation play before the turn passes.
        if ((spell.summonMonsterId > 0 || spell.transformMonsterId > 0) && launcher.isAMonster())
        {
            fightMain.callTransformationDelayed(spell, fightMain.monsterObjectList, (MonsterInFight)launcher);
            delay += 0.5f;
        }
        fightMain.forceNextTurnWithDelay(delay);
    }
}
