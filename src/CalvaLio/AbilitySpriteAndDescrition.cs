/*
 * Pairs an ability's icon sprite with its localized description label.
 */
using UnityEngine;

namespace CalvaLio
{
    [System.Serializable]
    public struct AbilitySpriteAndDescrition
    {
        public UISprite abilitySprite;
        public DynamicLocalizedUILabel abilityDescription;
    }
}
