/*
 * Pairs a localization term key with its parameter values. The single-parameter constructor wraps
 * its one value in a new list.
 */
using System.Collections.Generic;
using I2.Loc;

namespace CalvaLio
{
    public class TermWithParameters : ITermWithParameters
    {
        public TermWithParameters(string key, IList<LocalizationParamsManager.ParamValue> parameters)
        {
            term = key;
            // The list is stored as given, not copied.
            paramValue = parameters;
        }

        public TermWithParameters(string key, LocalizationParamsManager.ParamValue parameter)
            : this(key, new List<LocalizationParamsManager.ParamValue> { parameter })
        {
        }

        public IList<LocalizationParamsManager.ParamValue> paramValue { get; private set; }

        public string term { get; private set; }
    }
}
