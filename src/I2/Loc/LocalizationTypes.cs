/*
 * Types for localization: parameter lookup, loading assets from bundles, translation requests and
 * language data settings.
 */
using System.Collections.Generic;

public interface ITermWithParameters
{
    IList<I2.Loc.LocalizationParamsManager.ParamValue> paramValue { get; }

    string term { get; }
}

namespace I2.Loc
{
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }

    public interface IResourceManager_Bundles
    {
        T LoadFromBundle<T>(string path) where T : UnityEngine.Object;
    }

    /// <summary>
    /// Backed by a byte; AutoTranslated_All is 255, every bit set, so it includes Normal (1) and
    /// Touch (2).
    /// </summary>
    public enum TranslationFlag : byte
    {
        AutoTranslated_Normal = 1,
        AutoTranslated_Touch = 2,
        AutoTranslated_All = 255
    }

    public struct TranslationQuery
    {
        public string Text;
        public string LanguageCode;
        public string[] TargetLanguagesCode;
        public string[] Results;
    }

    /// <summary>
    /// Values are distinct powers of two, so they can be combined bitwise, e.g. DISABLED with
    /// NOT_LOADED gives 5.
    /// </summary>
    public enum eLanguageDataFlags
    {
        DISABLED = 1,
        KEEP_LOADED = 2,
        NOT_LOADED = 4
    }

    public enum ePluralType
    {
        Zero,
        One,
        Two,
        Few,
        Many,
        Plural
    }

    public enum eSpreadsheetUpdateMode
    {
        None,
        Replace,
        Merge,
        AddNewTerms
    }

    public enum eTransTag_Input
    {
        Any,
        PC,
        Touch,
        VR,
        XBox,
        PS4,
        Controller
    }
}
