/*
 * Fills a detail panel for one ability, then slides the panel in. The panel shows the ability's
 * localized name, its damage or healing range, its icon, the personality it requires and three
 * descriptions, one for each level. Localized text goes through DynamicLocalizedUILabel terms,
 * with named parameters such as MIN and MAX substituted into the term. Pressing the display button
 * disables it for two seconds and raises OnDisplayAbilitybuttonPressed, which AbilityInfoTab
 * listens to. The description and personality choices both switch on the ability key and group all
 * attack abilities together.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using DG.Tweening;
using UnityEngine;

namespace CalvaLio
{
    public class AbilityInfoUI : MonoBehaviour
    {
        public Action OnDisplayAbilitybuttonPressed;

        #region Serialized Fields
		[SerializeField] private DynamicLocalizedUILabel abilityNameLabel;
        [SerializeField] private DynamicLocalizedUILabel damageRangeLabel;
        [SerializeField] private AbilitySpriteAndDescrition[] abilitySpritesWithDescriptions;
        [SerializeField] private DynamicLocalizedUILabel personalityLabel;
        [SerializeField] private UISprite abilityIcon;
        [SerializeField] private UIButton displayAbilityButton;
        #endregion

        private void Awake()
        {
            // Registers the click handler on the button's onClick list once, at Awake.
            EventDelegate.Add(this.displayAbilityButton.onClick, new EventDelegate.Callback(RaiseDisplayButtonClicked));
        }

        public void ShowAbility(Ability ability)
        {
            this.abilityNameLabel.SetTextFromTerm(ability.Name);
            SetDamageLabel(ability);
            this.abilityIcon.spriteName = ability.spriteName;
            SetPersonalityRequiredLabel(ability);
            SetAbilitySpriteAndDescriptions(ability);

            // Moves the panel in only after every label and sprite is filled.
            UIFramework.Instance.MoveIn(this.transform);
        }

        private void RaiseDisplayButtonClicked()
        {
            // The two-second disable stops a quick second press from starting another display.
            UIFramework.Instance.DisableButtonForSeconds(this.displayAbilityButton, 2f);
            if (this.OnDisplayAbilitybuttonPressed != null)
                this.OnDisplayAbilitybuttonPressed();
        }

        private void SetDamageLabel(Ability ability)
        {
            string key;
            // Heal shows a healing range, Shield shows no range and returns early, and every other
            // key shows a damage range.
            if (ability.AbilityKey == Abilities.Heal)
            {
                key = "HealingRange";
            }
            else if (ability.AbilityKey == Abilities.Shield)
            {
                this.damageRangeLabel.SetText(string.Empty);
                return;
            }
            else
            {
                key = "DamageRange";
            }

            List<LocalizationParamsManager.ParamValue> parameters = new List<I2.Loc.LocalizationParamsManager.ParamValue>();
            // x is used as the minimum and y as the maximum; a range of (4, 9) gives MIN "4" and
            // MAX "9".
            parameters.Add(new LocalizationParamsManager.ParamValue("MIN", ability.baseDamageRange.x.ToString()));
            parameters.Add(new LocalizationParamsManager.ParamValue("MAX", ability.baseDamageRange.y.ToString()));

            this.damageRangeLabel.SetTextFromTerm(new TermWithParameters(key, parameters));
        }

        public void Hide()
        {
            UIFramework.Instance.MoveOut(this.transform);
        }

        private void SetAbilitySpriteAndDescriptions(Ability ability)
        {
            // Always fills exactly three slots, levels 0 to 2, so the serialized array needs at
            // least three entries; every slot reuses the same icon.
            for (int i = 0; i < 3; i++)
            {
                this.abilitySpritesWithDescriptions[i].abilitySprite.spriteName = ability.spriteName;
                this.abilitySpritesWithDescriptions[i].abilityDescription.SetTextFromTerm(GetDescriptionForAbility(ability.AbilityKey, i));
            }
        }

        private TermWithParameters GetDescriptionForAbility(Abilities abilityKey, int abilityLevel)
        {
            switch (abilityKey)
            {
                case Abilities.ClawAttack:
                case Abilities.FrostBreath:
                case Abilities.FireBreath:
                case Abilities.FireRay:
                case Abilities.ThunderRay:
                case Abilities.RockAttack:
                case Abilities.IceCrystalBlast:
                case Abilities.BlueFire:
                case Abilities.EarthBlast:
                case Abilities.ThunderBlast:
                case Abilities.VolcanoBlast:
                case Abilities.ArrowAttack:
                case Abilities.FlamingRain:
                    return GetAttackAbilityDescriptionTerm(abilityLevel);
                case Abilities.LeaderHowl:
                    return GetHowlAbilityDescriptionTerm(abilityLevel);
                case Abilities.Heal:
                    return GetHealAbilityDescriptionTerm(abilityLevel);
                case Abilities.Shield:
                    return GetShieldAbilityDescriptionTerm(abilityLevel);
                case Abilities.Poison:
                    return GetPoisonAbilityDescriptionTerm(abilityLevel);
                // Keys outside these groups return null, which is passed straight to
                // SetTextFromTerm.
                default:
                    return null;
            }
        }


        private TermWithParameters GetHowlAbilityDescriptionTerm(int abilityLevel)
        {
            List<LocalizationParamsManager.ParamValue> parameters = new List<I2.Loc.LocalizationParamsManager.ParamValue>();
            // NUMWOLVES is the level plus 2, clamped to 2..3: level 0 gives 2, and levels 1 and 2
            // give 3. MIN is the level plus 1, so levels 0..2 give 1..3 against a fixed MAX of 3.
            parameters.Add(new LocalizationParamsManager.ParamValue("NUMWOLVES", Mathf.Clamp(abilityLevel + 2, 2, 3).ToString()));
            parameters.Add(new LocalizationParamsManager.ParamValue("MIN", (abilityLevel + 1).ToString()));
            parameters.Add(new LocalizationParamsManager.ParamValue("MAX", 3.ToString()));

            return new TermWithParameters("HowlAbilityDescription", parameters);
        }

        private TermWithParameters GetHealAbilityDescriptionTerm(int abilityLevel)
        {
            List<LocalizationParamsManager.ParamValue> parameters = new List<I2.Loc.LocalizationParamsManager.ParamValue>();
            // Here NUMWOLVES grows by one per level: level 0 gives 1 and level 2 gives 3.
            parameters.Add(new LocalizationParamsManager.ParamValue("NUMWOLVES", (abilityLevel + 1).ToString()));
            parameters.Add(new LocalizationParamsManager.ParamValue("MIN", (abilityLevel + 1).ToString()));
            parameters.Add(new LocalizationParamsManager.ParamValue("MAX", "3"));

            return new TermWithParameters("HealAbilityDescription", parameters);
        }

        private TermWithParameters GetShieldAbilityDescriptionTerm(int abilityLevel)
        {
            // Uses the single-parameter overload; only NUMWOLVES, the level plus 1, is supplied.
            return new TermWithParameters("ShieldAbilityDescription", new LocalizationParamsManager.ParamValue("NUMWOLVES", (abilityLevel + 1).ToString()));
        }

        private TermWithParameters GetPoisonAbilityDescriptionTerm(int abilityLevel)
        {
            List<LocalizationParamsManager.ParamValue> parameters = new List<I2.Loc.LocalizationParamsManager.ParamValue>();
            parameters.Add(new LocalizationParamsManager.ParamValue("MIN", (abilityLevel + 1).ToString()));
            parameters.Add(new LocalizationParamsManager.ParamValue("MAX", "3"));

            return new TermWithParameters("PoisonAbilityDescription", parameters);
        }

        /// <summary>
        /// Static because it reads no instance state; all attack abilities share it. Level 1 yields
        /// MIN "2" and MAX "3".
        /// </summary>
        private static TermWithParameters GetAttackAbilityDescriptionTerm(int abilityLevel)
        {
            List<LocalizationParamsManager.ParamValue> parameters = new List<I2.Loc.LocalizationParamsManager.ParamValue>();
            parameters.Add(new LocalizationParamsManager.ParamValue("MIN", (abilityLevel + 1).ToString()));
            parameters.Add(new LocalizationParamsManager.ParamValue("MAX", "3"));

            return new TermWithParameters("AttackAbilityDescription", parameters);
        }

        private void SetPersonalityRequiredLabel(Ability ability)
        {
            // A key with no case leaves the label showing the previously displayed ability's
            // personality.
            switch (ability.AbilityKey)
            {
                case Abilities.ClawAttack:
                case Abilities.FrostBreath:
                case Abilities.FireBreath:
                case Abilities.FireRay:
                case Abilities.ThunderRay:
                case Abilities.RockAttack:
                case Abilities.IceCrystalBlast:
                case Abilities.BlueFire:
                case Abilities.EarthBlast:
                case Abilities.ThunderBlast:
                case Abilities.VolcanoBlast:
                case Abilities.ArrowAttack:
                case Abilities.FlamingRain:
                    // The personality name is translated first and then inserted as PERSONALITY
                    // into the "Personality:" term.
                    this.personalityLabel.SetTextFromTerm(new LocalizationParamsManager.ParamValue("PERSONALITY", this.personalityLabel.GetTermTranslation("Any")),
                        "Personality:");
                    break;
                case Abilities.Heal:
                    this.personalityLabel.SetTextFromTerm(new LocalizationParamsManager.ParamValue("PERSONALITY", this.personalityLabel.GetTermTranslation("Omega")),
                        "Personality:");
                    break;
                case Abilities.Shield:
                    this.personalityLabel.SetTextFromTerm(new LocalizationParamsManager.ParamValue("PERSONALITY", this.personalityLabel.GetTermTranslation("Beta")),
                        "Personality:");
                    break;
                case Abilities.Poison:
                    this.personalityLabel.SetTextFromTerm(new LocalizationParamsManager.ParamValue("PERSONALITY", this.personalityLabel.GetTermTranslation("Hunter")),
                        "Personality:");
                    break;
                case Abilities.LeaderHowl:
                    this.personalityLabel.SetTextFromTerm(new LocalizationParamsManager.ParamValue("PERSONALITY", this.personalityLabel.GetTermTranslation("Alpha")),
                        "Personality:");
                    break;
            }
        }
    }
}
