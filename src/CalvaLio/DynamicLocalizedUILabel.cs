/*
 * Writes text into the UILabel on the same object, either directly or from an I2 localization
 * term. Every SetTextFromTerm overload funnels into the array version, which translates the term
 * and fills in its parameters.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Shows a localization term on the UILabel beside it, with each {[NAME]} in the translation
    /// replaced by the value of the parameter of that name.
    /// </summary>
    [RequireComponent(typeof(UILabel))]
    public class DynamicLocalizedUILabel : MonoBehaviour
    {
        private UILabel uiLabel;

        public UILabel UiLabel
        {
            get
            {
                // Looked up once and cached; RequireComponent keeps the label present.
                if (uiLabel == null)
                {
                    uiLabel = GetComponent<UILabel>();
                }
                return uiLabel;
            }
        }

        public void SetText(string text)
        {
            UiLabel.text = text;
        }

        public string GetTermTranslation(string term)
        {
            return LocalizationManager.GetTermTranslation(term);
        }

        public void SetTextFromTerm(string term)
        {
            SetTextFromTerm(new LocalizationParamsManager.ParamValue[0], term);
        }

        public void SetTextFromTerm(ITermWithParameters termWithParameters)
        {
            SetTextFromTerm(termWithParameters.paramValue.ToArray(), termWithParameters.term);
        }

        public void SetTextFromTerm(LocalizationParamsManager.ParamValue paramValue, string term)
        {
            SetTextFromTerm(new[] { paramValue }, term);
        }

        public void SetTextFromTerm(LocalizationParamsManager.ParamValue[] paramValues, string term)
        {
            // A term with no translation shows as empty text.
            string text = GetTermTranslation(term) ?? string.Empty;
            foreach (LocalizationParamsManager.ParamValue param in paramValues)
            {
                // With the translation Hi {[NAME]} and NAME set to Lio, the label shows Hi Lio;
                // placeholders without a matching parameter stay as written.
                text = text.Replace("{[" + param.Name + "]}", param.Value);
            }
            SetText(text);
        }
    }
}
