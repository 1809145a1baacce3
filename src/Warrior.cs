using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System.Xml.Serialization;
using System.Linq;

/// <summary>
/// Contient toutes les informations d'un personnage durant une partie.
/// </summary>
public class Warrior : ObjectWithCaract {
    // Level(niveau) du personnage.
    public int level { get; set; }

    // Exp(expérience) du personnage pour le niveau précédent
    public int exp { get; set; }

    // Position du personnage dans la barre d'équipe. (De 1 à 6)
    // 1 -> 3 première ligne (de droite à gauche)
    // 4 -> 6 deuxième ligne (de droite à gauche)
    public int position { get; set; }

    // Equipement du personnage.
    public List<ItemOnChar> equipement { get; set; }

    // Gestionnaire d'effet pour le personnage.
    public EffectManager effectManager { get; set; }

    // Id de son skin (0 -> le skin par défaut, 1 -> le premier skin)
    public int skin;

	// Id de la classe du personnage (Moine 0, Truand 1 etc ...)
	public int classeId { get; set; }

    // Bonus d'exp et d'or gagnés grâce à l'équipement du personnage.
    [XmlIgnore]
    public float expBonus;
    [XmlIgnore]
    public int goldBonus;

    // Point à dépenser dans spells pour les améliorer.
    [XmlIgnore]
    public int spellPoints;
    [XmlIgnore]
    public List<SpellLevel> spellLevelList;

    // Point à dépenser dans les talents.
    public int talentPoints;

    // Ordre d'attaque des sorts du personnage
    public List<int> unlockedSpell;

	// constructeur par défaut
	public Warrior(){
		equipement = new List<ItemOnChar>();
		initEffectManager ();
        unlockedSpell = new List<int>();
        talentLevelList = new List<TalentLevel>();
	}

    // constructeur
    public Warrior(int classeId, int level, int position)
    {        
        // init
        equipement = new List<ItemOnChar>();
        unlockedSpell = new List<int>();

        // assigne
        this.classeId = classeId;
        // This must follow the classeId assignment, because the resistance list and event key both
        // come from getClasse().
        initEffectManager();
        this.level = level;
        // Each level gained is worth two talent points, so level 5 starts with 8. levelUp and
        // reinitializeTalentLevels keep the same (level - 1) * 2 total.
        this.talentPoints = (this.level -1) * 2;
        if (exp == 0)
        {
            // exp is cumulative: it starts at the total needed to reach the current level, and
            // getCurrentExpInLevel subtracts that same threshold. In this constructor exp is
            // always 0 at this point.
            exp = ExpCalculator.getExpForLevel(this.level - 1);
        }        
        this.position = position;

        // unlock des spells
        if (classeId == 0 || classeId == 1)
        {
            if (level >= 2)
            {
                unlockAllSpells();
            }
        }

        refreshEffectsLinkedToPositionOrForm();
    }

    // Initialisation du gestionnaire d'effet avec la liste de resistance.
    public void initEffectManager()
    {
        effectManager = new EffectManager(getResistanceList(), talentLevelList);
        // All warriors of one class share this event key, and a refresh handler is registered on
        // every call.
        effectManager.eventKey = "refresh_warrior_" + getClasse().classeId;

        // attache le rafraichissement au event
        EventsManager.Instance.registerEvent("refresh_warrior_" + getClasse().classeId,
            () => { refreshStats(); });
    }

    public override bool Equals(object obj)
    {
        Warrior wToComapre = obj as Warrior;
        if (wToComapre == null)
        {
            return false;
        }
        // Equality and hash depend on classeId only. Two warriors of the same class are equal
        // whatever their level, position or equipment, so Contains, Remove and dictionary keys
        // treat them as one.
        return this.classeId == wToComapre.classeId;
    }

    public override int GetHashCode()
    {
        return this.classeId;
    }

    // permet de récupérer le préfixe du skin.
    public string getSkinString()
    {
        // Skin 0 uses the unprefixed default path, while skin 2 gives "skin_2/".
        if (skin == 0)
        {
            return "";
        }
        return "skin_" + skin + "/";
    }

    // permet de récupérer le nom du visage du joueur.
    public string getFaceName()
    {
        return GameModel.Instance.classeList.ElementAt(this.classeId).getFaceName(this.skin);
    }

    // permet de récupérer la classe associé au personnage.
    public Classe getClasse()
    {
        // classeId is an index into classeList, and an id outside its range throws.
        return GameModel.Instance.classeList.ElementAt(classeId);
    }

    // permet de savoir si le warrior est mort.
    public bool isDead()
    {        
        // Zero life counts as dead.
        return life <= 0;
    }

    // déverrouille tous les spells
    public void unlockAllSpells()
    {
        // The class's list is assigned, not copied, so changing unlockedSpell afterwards changes
        // the class's list too.
        unlockedSpell = getClasse().initialLockedSpellList;
    }

    // Permet de refresh les effets liés à la position ou à la forme de la classe.
    public void refreshEffectsLinkedToPositionOrForm()
    {
        // pour chaque skill du personnage,
        // on applique les effets qu'il donne
        foreach (int skillId in this.getClasse().skillList)
        {
            Skill skill = GameModel.Instance.skillList.ElementAt(skillId);
            if (skill.isSkillUnlocked(this))
            {
                // on applique l'effet de ligne)
                if (skill.positionChangePermaEffect)
                {
                    // on met l'effet qui correspond à la position actuelle
                    if (TargetingUtil.isFrontLinePosition(this.position))
                    {
                        // on enlève celui de la back line
                        this.effectManager.removeEffect(skill.effectInBackLine, true);
                        // The other row's effect is removed first, so only the effect for the
                        // current row stays active after a move.
                        this.effectManager.addEffect(skill.effectInFrontLine);
                    }
                    else
                    {
                        // on enlève celui de la front line
                        this.effectManager.removeEffect(skill.effectInFrontLine, true);
                        this.effectManager.addEffect(skill.effectInBackLine);
                    }
                }
            }
        }

        // on applique les effets de forme de la class
        if (this.getClasse().has2form() && !effectManager.hasAFormEffectOnHim())
        {
            // The form check keeps a warrior already in either form where it is. Without it, a
            // refresh would add the first-form effect on top of the second.
            this.effectManager.addEffect(this.getClasse().effectWhichDefinedFirstForm);
        }
    }

    /// <summary>
    /// This recomputes outside fight, then makes the result the new maximum, so life, mana and
    /// stamina end up full. Callers that must keep current values use refreshInExploration.
    /// </summary>
    public void RefreshStats()
    {
        refreshStatsWithFilter(false);
        maxLife = life;
        maxMana = mana;
        maxStamina = stamina;
    }

    // Refresh complet du warrior. Utilisé lors d'un passage de niveau
    // Où il faut calculer les stats en fonction du niveau.
    public void fullRefresh()
    {
        life = maxLife;
        mana = maxMana;
        stamina = maxStamina;
        // Clearing every effect and reapplying drops timed effects. It also puts a two-form class
        // back in its first form, because the next call adds the first-form effect when no form
        // effect is present.
        effectManager.removeAll();
        refreshEffectsLinkedToPositionOrForm();
        RefreshStats();
    }

    // permet de voir si l'utilisateur peut équiper l'item
    public bool canEquipItemAtPlace(Item item, Place place)
    {
        // seul un item de type équipable (2) peut être équipé
        if (item.type == 2){
            bool canBeEquippedAtOnePlace = item.place == place;

            // A one-handed right-hand item may also go in the left hand in two cases:
            // hasBowLover() holds and a bow is wielded, or hasAmbidexterity() holds and the weapon
            // is one-handed or absent.
            if (place == Place.LEFT_HAND && (item.place) == Place.RIGHT_HAND && !item.twoHandedWeapon)
            {
                // si l'armure est mis dans la main gauche,
                // et que la main droite est libre ou que l'item qui prend 
                // la main droite nous permet de placer une arme dans la main gauche.
                Item equippedWeapon = this.getCurrentWeapon();
                if (equippedWeapon != null){
                        if (hasBowLover()
                            && equippedWeapon.subCategory == SubCategory.bow){
                            // peut équiper dans les deux mains
                            canBeEquippedAtOnePlace = true;
                        }

                        if (hasAmbidexterity()
                            && !equippedWeapon.twoHandedWeapon)
                        {
                            // peut équiper dans les deux mains
                            canBeEquippedAtOnePlace = true;
                        }
                }
                else{
                    if (hasAmbidexterity())
                    {
                        // peut équiper dans les deux mains
                        canBeEquippedAtOnePlace = true;
                    }
                }
            }

            return canBeEquippedAtOnePlace;
        }

        return false;
    }

    // permet de récupérer l'item équipé à un endroit particulier
    public ItemOnChar GetItemAtPlace(Place place)
    {
        foreach (ItemOnChar itemOnChar in equipement)
        {
            if (itemOnChar.place == place)
            {
                return itemOnChar;
            }
        }

        // An empty slot returns a new ItemOnChar with itemId 0, never null, so callers test itemId
        // == 0.
        return new ItemOnChar(0, place);
    }

    // permet de récupérer l'arme actuelle du personnage
    public Item getCurrentWeapon()
    {
        int itemId = TeamService.GetItemAtPlace(Place.WEAPON, this).itemId;
        if (itemId == 0)
        {
            return null;
        }
        return GameModel.Instance.getItem(itemId);
    }

    // permet de savoir si l'utilisateur dispose d'un arc
    public bool hasEquippedABow()
    {
        Item weapon = this.getCurrentWeapon();
        if (weapon == null)
        {
            return false;
        }
        else if (weapon.subCategory != SubCategory.bow)
        {
            return false;
        }
        return true;
    }

    // permet de savoir si la main gauche est bloquée
    // par l'item se trouvant dans la main droite
    public bool isLeftHandBlocked()
    {
        Item weapon = this.getCurrentWeapon();
        if (weapon != null){
            if (weapon.twoHandedWeapon)
            {
                // A two-handed bow leaves the left hand free when hasBowLover() holds. Any other
                // two-handed weapon blocks it.
                if (hasBowLover()
                    && weapon.subCategory == SubCategory.bow)
                {
                    // peut équiper dans les deux mains
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool hasBowLover()
    {
        // Both conditions are required: the class must list the skill, and the talent tree must
        // have unlocked it.
        return (getClasse().skillList.Contains(12) && TalentsUtil.hasUnlockSkill(talentLevelList, 12));
    }

    public bool hasAmbidexterity()
    {
        return (getClasse().skillList.Contains(15) && TalentsUtil.hasUnlockSkill(talentLevelList, 15));
    }

    public bool hasHealOnKill()
    {
        return (getClasse().skillList.Contains(7) && TalentsUtil.hasUnlockSkill(talentLevelList, 7));
    }

    public bool hasHealOnMumifiedEffect()
    {
        return (getClasse().skillList.Contains(26) && TalentsUtil.hasUnlockSkill(talentLevelList, 26));
    }

    public int getEffectOnKill()
    {
        foreach(TalentLevel talentLevel in talentLevelList)
        {
            if (talentLevel.level == 0){
                continue;
            }
            Talent talent = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            if (talent.effectOnKill > 0)
            {
                // The first talent with a nonzero level and an on-kill effect wins.
                // getEffectLevelOnKill uses the same test in the same order, so the two values
                // come from the same talent.
                return talent.effectOnKill;
            }
        }
        return 0;
    }

    public int getEffectLevelOnKill()
    {
        foreach (TalentLevel talentLevel in talentLevelList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talent = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            if (talent.effectOnKill > 0)
            {
                return talent.effectLevelOnKill;
            }
        }
        return 0;
    }

    public int getPourcentToGetEffectOnKill()
    {
        foreach (TalentLevel talentLevel in talentLevelList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talent = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            if (talent.pourcentEffectOnKill > 0)
            {                
                // The cast applies to the percentage before the multiply, so 10.5 at talent level
                // 3 gives 30, not 31.
                return (int)talent.pourcentEffectOnKill * talentLevel.level;
            }
        }
        return 0;
    }

    // permet d'utiliser une potion
    public void usePotion(Item item)
    {
        // gestion de la vie
        if (item.life != 0)
        {
            this.getHealed(item.life);
        }
    }

    public Warrior Clone()
    {
        Warrior w = new Warrior(this.classeId, this.level, this.position);
        Type type = w.GetType();
        IList<PropertyInfo> props = new List<PropertyInfo>(type.GetProperties());
        // Only public properties are copied. Public fields such as skin, talentPoints,
        // unlockedSpell and expBonus keep whatever the constructor above gave them, or their
        // defaults.
        foreach (PropertyInfo prop in props)
        {
            prop.SetValue(w, prop.GetValue(this, null), null);
        }
        // le clone a ses propres listes d'équipement, de talents et d'effets
        w.equipement = new List<ItemOnChar>(this.equipement);
        // The clone must not share talent, equipment or effect state with the original. The
        // reflection copy above only copies references, so these lists are rebuilt here. The
        // effect manager is rebuilt after the talent list so that it is built from the clone's own
        // talents.
        w.talentLevelList = this.talentLevelList.ConvertAll(t => new TalentLevel(t.talentId, t.level));
        w.initEffectManager();
        foreach (Effect effect in this.effectManager.effectAppliedList)
        {
            // Each effect keeps its remaining turns and aura origin, so a running buff or debuff
            // keeps its timing on the clone.
            Effect effectCopy = effect.copy(effect.level);
            effectCopy.turnLeft = effect.turnLeft;
            effectCopy.auraFromPosition = effect.auraFromPosition;
            w.effectManager.effectAppliedList.Add(effectCopy);
        }

        return w;
    }

    public void refreshOnlyFightInfos()
    {
        refreshStatsWithFilter(true);
    }

    public void refreshStats()
    {
        // This is the handler registered in initEffectManager. Unlike RefreshStats, it uses the
        // fight filter and does not copy results into maxLife, maxMana or maxStamina.
        refreshStatsWithFilter(true);
    }

    // permet de récupérer les caractéristiques de base de ce personnage
    public ObjectWithCaract getBaseStats()
    {
        bool forFight = false;

        // caractéristiques + caractéristiques par niveau
        ObjectWithPLCaract ownCaractWithPLCaract = new ObjectWithPLCaract();
        Classe correspondongClasse = GameModel.Instance.classeList.ElementAt(this.classeId);

        Type type = ownCaractWithPLCaract.GetType();
        IList<PropertyInfo> props = new List<PropertyInfo>(type.GetProperties());

        // on parcourt toutes les propriétés du personnage
        // pour leurs attribués les valeurs que l'on veut
        foreach (PropertyInfo prop in props)
        {
            // si c'est une propriété que l'on doit ignorer
            if (StatsCalculator.isFiltered(prop.Name, forFight))
            {
                continue;
            }

            // on vérifie que la propriété ne contient pas le mot pl_
            if (!prop.Name.Contains("pl_"))
            {
                int propValue = int.Parse(prop.GetValue(correspondongClasse, null).ToString());
                prop.SetValue(ownCaractWithPLCaract, propValue, null);
            }
        }

        // on regarde maintenant toutes les propriétés contenant pl_
        foreach (PropertyInfo prop in props)
        {
            // si c'est une propriété que l'on doit ignorer
            if (StatsCalculator.isFiltered(prop.Name, forFight))
            {
                continue;
            }

            if (prop.Name.Contains("pl_"))
            {
                string stringValueForOneLevel = prop.GetValue(correspondongClasse, null).ToString();
                float floatValueForOneLevel = float.Parse(stringValueForOneLevel);

                string statName = prop.Name.Replace("pl_", "");
                PropertyInfo statNameProp = this.GetType().GetProperty(statName);

                // This uses the same rounding as refreshStatsWithFilter.
                int valueToAdd = Convert.ToInt32(floatValueForOneLevel * (level - 1));

                int oldValue = int.Parse(statNameProp.GetValue(ownCaractWithPLCaract, null).ToString());
                int newValue = oldValue + valueToAdd;

                statNameProp.SetValue(ownCaractWithPLCaract, newValue, null);
            }
        }
        return ownCaractWithPLCaract;
    }

    public void refreshInExploration()
    {
        int oldLife = life;
        int oldMana = mana;
        int oldStamina = stamina;

        RefreshStats();

        // RefreshStats refilled to the new maximum, so this puts back the previous value whenever
        // it is lower, and an exploration refresh never heals. For example, life 30 before with a
        // new max of 50 stays 30, but with a new max of 20 it becomes 20.
        if (life > oldLife)
        {
            life = oldLife;
        }
        if (mana > oldMana)
        {
            mana = oldMana;
        }
        if (stamina > oldStamina)
        {
            stamina = oldStamina;
        }
    }

    public void refreshStatsWithFilter(bool forFight)
    {
        ObjectWithPLCaract ownCaractWithPLCaract = new ObjectWithPLCaract();
        Classe correspondongClasse = GameModel.Instance.classeList.ElementAt(this.classeId);

        Type type = ownCaractWithPLCaract.GetType();
        IList<PropertyInfo> props = new List<PropertyInfo>(type.GetProperties());

        // on parcourt toutes les propriétés du personnage
        // pour leurs attribués les valeurs que l'on veut
        foreach (PropertyInfo prop in props)
        {
            // si c'est une propriété que l'on doit ignorer
            if (StatsCalculator.isFiltered(prop.Name, forFight))
            {
                continue;
            }

            // on vérifie que la propriété ne contient pas le mot pl_
            if (!prop.Name.Contains("pl_"))
            {
                int propValue = int.Parse(prop.GetValue(correspondongClasse, null).ToString());
                prop.SetValue(this, propValue, null);
            }
        }

        // on regarde maintenant toutes les propriétés contenant pl_
        foreach (PropertyInfo prop in props)
        {
            // si c'est une propriété que l'on doit ignorer
            if (StatsCalculator.isFiltered(prop.Name, forFight))
            {
                continue;
            }

            if (prop.Name.Contains("pl_"))
            {
                string stringValueForOneLevel = prop.GetValue(correspondongClasse, null).ToString();
                // Convert.ToInt32 rounds to the nearest integer, with halves going to even. For
                // example, 2.5 per level at level 4 gives 7.5, added as 8, while 0.5 at level 2
                // gives 0.
                float floatValueForOneLevel = float.Parse(stringValueForOneLevel);

                string statName = prop.Name.Replace("pl_", "");
                PropertyInfo statNameProp = this.GetType().GetProperty(statName);

                // NOTE : on ne gagne pas de stat au niveau 1 car il n'a pas encore levelUp.
                int valueToAdd = Convert.ToInt32(floatValueForOneLevel * (level - 1));

                int oldValue = int.Parse(statNameProp.GetValue(this, null).ToString());
                int newValue = oldValue + valueToAdd;

                statNameProp.SetValue(this, newValue, null);
            }
        }

        // on ajoute les stats issues de l'équipement
        StatsCalculator.addEquipmentStatsToFighter(this, this.equipement, forFight);

        // on regarde maintenant toutes les propriétés non pl_ dans le fighter
        foreach (PropertyInfo prop in props)
        {
            // si c'est une propriété que l'on doit ignorer
            if (StatsCalculator.isFiltered(prop.Name, forFight))
            {
                continue;
            }
            if (!prop.Name.Contains("pl_"))
            {
                // on regarde maintenant les talents
                foreach (TalentLevel talentLevel in talentLevelList)
                {
                    if (talentLevel.level == 0)
                    {
                        continue;
                    }
                    Talent talent = GameModel.Instance.getTalentWithId(talentLevel.talentId);

                    // on vérifie que le talent peut s'appliquer
                    if (!TalentsUtil.doesWarriorRespectCondition(this, talent.condition))
                    {
                        continue;
                    }

                    string valueToAddString = prop.GetValue(talent, null).ToString();
                    // The per-level talent value is multiplied by the talent level, then truncated
                    // toward zero by the cast below. For example, 1.5 at level 3 gives 4.5, added
                    // as 4, and -1.5 at level 3 adds -4.
                    float valueToAddFloat = float.Parse(valueToAddString) * talentLevel.level;

                    if (valueToAddFloat != 0)
                    {

                        int currentState = int.Parse(prop.GetValue(this, null).ToString());
                        int newState = currentState + (int)valueToAddFloat;

                        prop.SetValue(this, newState, null);
                    }
                }
            }
        }

        // on regarde maintenant les effets actifs sur le personnage
        StatsCalculator.addEffectStatsToFighter(this, this.effectManager.effectAppliedList);

        // les bonus d'expBonus viennent de l'équipement
        this.expBonus = 0;
        this.goldBonus = 0;
        // Both bonuses were just reset, so repeated refreshes do not pile up. Only positive item
        // bonuses are summed, and a negative one is ignored.
        foreach (ItemOnChar itemOnChar in equipement)
        {
            Item item = GameModel.Instance.getItem(itemOnChar.itemId);
            if (item == null)
            {
                // on a pas d'item sur ce slot
                continue;
            }

            if (item.expBonus > 0)
            {
                this.expBonus += item.expBonus;
            }
            if (item.goldBonus > 0)
            {
                this.goldBonus += item.goldBonus;
            }
        }
    }

    // permet de refresh la liste des resistances des effects du warrior
    public void refreshResistanceList()
    {
        effectManager.resistanceList = this.getResistanceList();
    }

    // permet de récupérer la liste des effets contre lesquels le personnage est résistant.
    public List<int> getResistanceList()
    {
        List<int> resultList = new List<int>(this.getClasse().effectResistanceList);

        // permet de récupérer la liste de resistance des skills du personnage
        foreach (int skillIndex in this.getClasse().skillList)
        {
            Skill skill = GameModel.Instance.skillList.ElementAt(skillIndex);
            if (skill.resistanceList.Count > 0 && skill.isSkillUnlocked(this))
            {
                foreach (int resist in skill.resistanceList)
                {
                    resultList.Add(resist);
                }
            }
        }

        foreach (TalentLevel talentLevel in talentLevelList)
        {
            if (talentLevel.level == 0)
            {
                // le talent n'est pas appliqué
                continue;
            }
            Talent talent = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            // An addImmunity of 0 means the talent grants none. The result may hold duplicates.
            if (talent.addImmunity != 0){
                resultList.Add(talent.addImmunity);
            }
        }
        return resultList;
    }

    // permet de savoir si le personnage à assez de point de vie
    // ainsi que de la mana ou stamina pour utiliser le skill
    public bool canUseSkill(Skill skill)
    {
        // on regarde d'abord si on utilise TOUTE sa life 
        // (on ne peut pas censé mourir juste en l'utilisant)
        if (this.life <= skill.getLifeCost(this))
        {
            // Life must stay strictly above the cost so the skill cannot kill its user: life 10
            // with cost 10 is refused. Mana and stamina, by contrast, may be spent down to 0.
            return false;
        }

        if (!this.hasEnoughManaToUseSkill(skill))
        {
            return false;
        }

        if (!this.hasEnoughStaminaToUseSkill(skill))
        {
            return false;
        }

        return true;
    }

    // permet de savoir si le warrior a suffisamment de mana
    // pour utiliser le skill donne en params
    public bool hasEnoughManaToUseSkill(Skill skill)
    {
        return this.mana >= skill.getManaCost(this);
    }

    // permet de savoir si le warrior a suffisamment de stamina
    // pour utiliser le skill donne en params
    public bool hasEnoughStaminaToUseSkill(Skill skill)
    {
        return this.stamina >= skill.getStaminaCost(this);
    }

    // consomme les ressources pour utiliser la skill
    public void useResourcesToUseSkill(Skill skill)
    {
        // Nothing is checked here, so callers run canUseSkill first.
        getDamaged(skill.getLifeCost(this));
        burnMana(skill.getManaCost(this));
        burnStamina(skill.getStaminaCost(this));
    }

    // permet de savoir si le personnage est dans sa deuxieme forme
    public bool isInSecondForm()
    {
        return effectManager.hasEffect(getClasse().effectWhichDefinedSecondForm);
    }

    // permet de savoir quelle forme il devrait atteindre
    public int getFormToReach()
    {
        if (!getClasse().has2form())
        {
            Debug.LogError(getClasse().name + " doesn't have 2 form !");
            return -1;
        }
        // que si on est dans la 2eme forme
        if (isInSecondForm())
        {
            // This returns the form to switch to: 1 when now in the second form, 2 otherwise, and
            // -1 when the class has a single form.
            return 1;
        }
        return 2;
    }

    public int switchForm()
    {
        if (!getClasse().has2form())
        {
            Debug.LogError(getClasse().name + " doesn't have 2 form !");
            return -1;
        }
        int firstFormEffect = getClasse().effectWhichDefinedFirstForm;
        int secondFormEffect = getClasse().effectWhichDefinedSecondForm;
        if (isInSecondForm())
        {
            Debug.Log("switch to first form");
            // The old form is removed before the new one is added, so both form effects are never
            // active together. The return value is the form now active.
            effectManager.removeEffect(secondFormEffect, true);
            effectManager.addEffect(firstFormEffect);
            return 1;
        }
        Debug.Log("switch to second form");
        effectManager.removeEffect(firstFormEffect, true);
        effectManager.addEffect(secondFormEffect);
        return 2;
    }

    // Permet de récuperer les ids des spells !
    public List<int> GetSpells()
    {
        if (getClasse().has2form() && effectManager.hasEffect(getClasse().effectWhichDefinedSecondForm))
        {
            return GameModel.Instance.classeList.ElementAt(this.classeId).otherFormSpellList;
        }
        return GameModel.Instance.classeList.ElementAt(this.classeId).spellList;
    }

    // print les infos du personnage
    public void printInfos()
    {
        string stringToShow = "";
        Type type = this.GetType();
        IList<PropertyInfo> props = new List<PropertyInfo>(type.GetProperties());
        foreach (PropertyInfo prop in props)
        {
            var propValue = prop.GetValue(this, null);
            string propValueString = propValue.ToString();
            stringToShow = stringToShow + " " + prop.Name + " = " + propValueString;
        }
        Debug.Log("-- print infos : " + stringToShow);
    }

    public void winExp(int expWin)
    {
        // vérification au cas où. Le level max n'est pas beaucoup, donc pas d'optimisation poussée.
        if (level >= ExpCalculator.MAX_LEVEL)
        {
            // on a déjà atteint le level max !
            return;
        }
        Debug.Log("exp  : " + exp + " and exp win : " + expWin + " on exp for level : " + ExpCalculator.getExpForLevel(level));
        this.exp += expWin;
        // One gain can cross several thresholds. Each pass levels up once, adding two talent
        // points and a full refresh. Leftover exp is kept, and the loop stops at MAX_LEVEL.
        while (level < ExpCalculator.MAX_LEVEL && this.exp >= ExpCalculator.getExpForLevel(level))
        {
            // level up
            levelUp();

            Debug.Log("new level : " + level);
        }
    }

    public void levelUp()
    {
        this.level = this.level + 1;
        this.talentPoints += 2;
        this.fullRefresh();
    }

    // permet de récupérer l'exp du lvl courant du personnage.
    public int getCurrentExpInLevel()
    {
        int res = exp - ExpCalculator.getExpForLevel(level - 1);
        if (res < 0)
        {
            // This clamps to 0 when exp is below the previous level's threshold.
            res = 0;
        }
        return res;
    }

    // permet de récupérer l'exp pour le prochain levelup.
    public int getExpForNextLevel()
    {
        return ExpCalculator.getExpForLevel(level) - ExpCalculator.getExpForLevel(level - 1);
    }

    // permet de récupérer le pourcentage d'exp du level courant
    public float getCurrentExpPourcent()
    {
        // The result is a ratio from 0 to 1, not a percentage: 50 of 200 gives 0.25.
        return ((float)(getCurrentExpInLevel())) / getExpForNextLevel();
    }

    // permet de savoir si on peut appliquer un effet
    // sur le personnage
    // NOTE : l'effet doit être de type buff ou debuff
    public bool canApplyEffect(Effect effect)
    {
        // le personnage a-t-il une resistance à l'effet ?
        if (this.getResistanceList().Contains(effect.effectId))
        {
            // Resistances are rebuilt from class, skills and talents on each call, not read from
            // effectManager.resistanceList.
            return false;
        }
        return true;
    }

    // permet de récupérer le level d'un talent
    public TalentLevel getTalentLevelOfTalent(int talentId)
    {        
        if (this.talentLevelList == null)
        {
            this.talentLevelList = new List<TalentLevel>();
        }
        foreach (TalentLevel talentLevel in this.talentLevelList)
        {
            if (talentLevel.talentId == talentId)
            {
                return talentLevel;
            }
        }
        // This returns null when the talent has no entry. The list is created if it is missing.
        return null;
    }

    public int getLevelOfTalent(int talentId)
    {
        foreach (TalentLevel talentLevel in this.talentLevelList)
        {
            if (talentLevel.talentId == talentId)
            {
                return talentLevel.level;
            }
        }

        // As a side effect, an unknown talent gets a level-0 entry so later lookups find it.
        // Level-0 entries are skipped wherever talents are applied.
        talentLevelList.Add(new TalentLevel(talentId, 0));

        return 0;
    }

    public bool isTalentLevelMax(int talentId)
    {
        return getLevelOfTalent(talentId) >= GameModel.Instance.getTalentWithId(talentId).nbLevel;
    }

    // Permet de savoir si on peut uppgrade un talent.
    public bool canUpgradeTalent(int talentId)
    {
        Talent talent = GameModel.Instance.getTalentWithId(talentId);

        if (isTalentLevelMax(talentId))
        {
            return false;
        }

        if (talent.talentRequiredList.Count == 0)
        {
            // pas de talent nécessaire 
            // donc le talent peut être améliorer
            return true;
        }

        // on parcourt tous les talents requis
        foreach (int talentRequiredId in talent.talentRequiredList){
            Talent talentRequired = GameModel.Instance.getTalentWithId(talentRequiredId);
            // Si un talent requis n'est pas au max, le talent n'est pas améliorable.
            if (getLevelOfTalent(talentRequiredId) < talentRequired.nbLevel)
            {
                return false;
            }
        }
        return true;
    }

    public void upgradeTalent(int talentId)
    {
        // Only available points are checked here. Whether the talent may be raised is left to
        // canUpgradeTalent.
        if (this.talentPoints == 0)
        {
            return;
        }

        TalentLevel talentLevel = this.getTalentLevelOfTalent(talentId);
        if (talentLevel == null)
        {
            talentLevel = new TalentLevel(talentId, 1);
            this.talentLevelList.Add(talentLevel);
        }
        else
        {
            talentLevel.level++;
        }

        talentPoints--;
    }

    public void checkIfWeNeedToMigrate()
    {
        int nbTalentsPointsDepense = 0;
        nbTalentsPointsDepense= talentPoints;

        foreach (TalentLevel tl in talentLevelList)
        {
            nbTalentsPointsDepense += tl.level;
        }

        // A reset happens when spent plus unspent points fall below the expected (level - 1) * 2.
        // For example, level 4 expects 6, so 1 unspent plus 3 spent triggers a reset, while a
        // higher total is left as is.
        if (nbTalentsPointsDepense < (level - 1) * 2)
        {
            reinitializeTalentLevels();
        }
    }
    // Permet de réinit les points dans les talents.
    // Utile pour passer un update avec les talents !
    public void reinitializeTalentLevels()
    {
        this.talentPoints = (level - 1) * 2;
        this.talentLevelList = new List<TalentLevel>();
        foreach(TalentLevel tl in this.talentLevelList)
        {
            tl.level = 0;
        }

        // With the talents gone, a right-hand item kept in the left hand through hasBowLover or
        // hasAmbidexterity is unequipped.
        ItemOnChar itemOnChar = TeamService.GetItemAtPlace(Place.LEFT_HAND, this);
        if (itemOnChar != null && itemOnChar.itemId != 0)
        {
            Item item = GameModel.Instance.getItem(itemOnChar.itemId);
            if (item.place != Place.LEFT_HAND)
            {
                TeamService.UnequipItemOnWarrior(Place.LEFT_HAND, this);
            }
        }

        refreshEffectsLinkedToPositionOrForm();
    }
}
