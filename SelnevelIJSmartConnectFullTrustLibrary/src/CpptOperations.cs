namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Printing;
    using System.Text;
    using System.Xml.Linq;
    using Selnevel.IJ.PrinterExtensionLibrary;

    /// <summary>
    /// Operations on <see cref="SelnevelPrintingPrintTicket"/>
    /// </summary>
    public static class CpptOperations
    {
        #region Read
        /// <summary>
        /// Gets the names of the capabilities.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="ignoreConstrained">if set to <c>true</c> [ignore constrained].</param>
        /// <returns>The List of capabilities names.</returns>
        public static List<string> GetCapabilitiesCollectionString(SelnevelPrintingPrintTicket cppt, string elementName, bool ignoreConstrained = false)
        {
            // A null result can never come back from GetCapabilitiesCollection, which returns an
            // empty list for a missing ticket or element, so this branch is a guard only.
            List<SelnevelPrintSchemaOption> capabilities = GetCapabilitiesCollection(cppt, elementName);
            if (capabilities == null)
            {
                return new List<string>();
            }

            // With ignoreConstrained true, constrained options are listed too. With false, only
            // selectable ones are. The order follows the feature's option order.
            return ignoreConstrained
                ? capabilities.Select(opt => opt.DisplayName).ToList()
                : capabilities.Where(opt => !opt.Constrained).Select(opt => opt.DisplayName).ToList();
        }

        /// <summary>
        /// Gets the dictionary of the capabilities.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="ignoreConstrained">if set to <c>true</c> [ignore constrained].</param>
        /// <returns>The dictionary of capabilities names.</returns>
        public static Dictionary<string, string> GetCapabilitiesDictionary(SelnevelPrintingPrintTicket cppt, string elementName, bool ignoreConstrained = false)
        {
            List<SelnevelPrintSchemaOption> capabilities = GetCapabilitiesCollection(cppt, elementName);
            if (capabilities == null)
            {
                return new Dictionary<string, string>();
            }

            // Keys are option Names, so two options sharing a Name make ToDictionary throw
            // ArgumentException. Display names may repeat freely.
            return ignoreConstrained
                ? capabilities.ToDictionary(opt => opt.Name, opt => opt.DisplayName)
                : capabilities.Where(opt => !opt.Constrained).ToDictionary(opt => opt.Name, opt => opt.DisplayName);
        }

        /// <summary>
        /// Gets the collection of option display name,
        /// exclude the option that name is start at optName.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="optName">The option name which you want to exclude.</param>
        /// <param name="ignoreConstrained">if set to <c>true</c> [ignore constrained].</param>
        /// <returns>The collection of option display name.</returns>
        public static List<string> GetCollectionExcludeFromOptName(SelnevelPrintingPrintTicket cppt, string elementName, string optName, bool ignoreConstrained = false)
        {
            // Every option whose Name begins with optName is dropped. An empty optName matches
            // every name and leaves nothing.
            List<SelnevelPrintSchemaOption> capabilities =
                GetCapabilitiesCollection(cppt, elementName).Where(opt => !opt.Name.StartsWith(optName)).ToList();
            // The list built above is never null. An empty result comes back as an empty list, not
            // through this branch.
            if (capabilities == null)
            {
                return new List<string>();
            }

            return ignoreConstrained
                ? capabilities.Select(opt => opt.DisplayName).ToList()
                : capabilities.Where(opt => !opt.Constrained).Select(opt => opt.DisplayName).ToList();
        }

        /// <summary>
        /// Gets the dictionary of option display name,
        /// exclude the option that name is start at optName.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="optName">The option name which you want to exclude.</param>
        /// <param name="ignoreConstrained">if set to <c>true</c> [ignore constrained].</param>
        /// <returns>The dictionary of option display name. </returns>
        public static Dictionary<string, string> GetDictionaryExcludeFromOptName(SelnevelPrintingPrintTicket cppt, string elementName, string optName, bool ignoreConstrained = false)
        {
            // The prefix rule is the same as in GetCollectionExcludeFromOptName. Unique Names are
            // still required for the dictionary below.
            List<SelnevelPrintSchemaOption> capabilities =
                GetCapabilitiesCollection(cppt, elementName).Where(opt => !opt.Name.StartsWith(optName)).ToList();
            if (capabilities == null)
            {
                return new Dictionary<string, string>();
            }

            return ignoreConstrained
                ? capabilities.ToDictionary(o => o.Name, o => o.DisplayName)
                : capabilities.Where(opt => !opt.Constrained).ToDictionary(o => o.Name, o => o.DisplayName);
        }

        /// <summary>
        /// Gets the option property selection display name by value.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="propName">Scored property name.</param>
        /// <param name="value">Target scored property value.</param>
        /// <returns>
        /// Option property selection display name when success, otherwise
        /// return <see cref="string.Empty" />.
        /// </returns>
        public static string GetOptionPropertyFromValue(SelnevelPrintingPrintTicket cppt, string elementName, string propName, int value)
        {
            // Empty string doubles as the result for a missing feature and for no option matching
            // the value.
            string optDisplayName = string.Empty;

            SelnevelPrintSchemaFeature capabilities = GetCpsFeature(cppt, elementName);
            if (capabilities == null)
            {
                return optDisplayName;
            }

            // The loop does not stop at the first hit, so when several options carry the value,
            // the last one's display name is returned.
            foreach (SelnevelPrintSchemaOption option in capabilities.Options)
            {
                SelnevelPrintSchemaProperty sp = option.GetProperty(propName);
                // Options with an empty value are skipped. A non-numeric value makes int.Parse
                // throw FormatException and aborts the whole lookup.
                if (sp != null && sp.Value.Count() != 0 && int.Parse(sp.Value) == value)
                {
                    optDisplayName = option.DisplayName;
                }
            }

            return optDisplayName;
        }

        /// <summary>
        /// Gets the fit proximate value name from target.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="propName">Scored property name.</param>
        /// <param name="target">The target value.</param>
        /// <returns>
        /// Option property selection display name when success, otherwise
        /// return <see cref="string.Empty" />.
        /// </returns>
        public static string GetFitProximateValueNameFromTarget(SelnevelPrintingPrintTicket cppt, string elementName, string propName, int target)
        {
            // Empty string is returned when the feature is missing or no option value lies in the
            // range 1 to target.
            string optDisplayName = string.Empty;
            // The best-so-far value starts at 0, so an option whose value is 0 or negative is
            // never chosen.
            int tempValue = 0;
            SelnevelPrintSchemaFeature capabilities = GetCpsFeature(cppt, elementName);
            if (capabilities == null)
            {
                return optDisplayName;
            }

            // This keeps the largest option value not above target. For example, values 300, 600
            // and 1200 with target 1000 give the option for 600. With target 200, none qualify and
            // the result is empty.
            foreach (SelnevelPrintSchemaOption option in capabilities.Options)
            {
                SelnevelPrintSchemaProperty sp = option.GetProperty(propName);
                int optValue = 0;
                // Non-numeric values are skipped here instead of throwing. This differs from
                // GetOptionPropertyFromValue.
                if (sp != null && int.TryParse(sp.Value, out optValue))
                {
                    // The strict greater-than means that among options with equal values, the
                    // first in option order wins.
                    if (sp.Value.Count() != 0 && optValue <= target && optValue > tempValue)
                    {
                        tempValue = optValue;
                        optDisplayName = option.DisplayName;
                    }
                }
            }

            return optDisplayName;
        }

        /// <summary>
        /// Gets int value of the selected option.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="propName">Scored property name.</param>
        /// <returns>
        /// The selection's property value when success, otherwise
        /// return 0.
        /// </returns>
        public static int GetSelectedOptionPropertyInt(SelnevelPrintingPrintTicket cppt, string elementName, string propName)
        {
            // Zero is returned for a missing feature, no selection, a missing property or a
            // non-numeric value, so callers cannot tell these apart from a real 0.
            int value = 0;

            SelnevelPrintSchemaFeature capabilities = GetCpsFeature(cppt, elementName);
            if (capabilities == null)
            {
                return value;
            }

            SelnevelPrintSchemaOption option = capabilities.SelectedOption;
            if (option == null)
            {
                return value;
            }

            SelnevelPrintSchemaProperty property = option.GetProperty(propName);
            if (property == null)
            {
                return value;
            }

            string ct = property.Value;
            // On a failed parse, TryParse sets value back to 0, so the result is 0 and not a
            // partial number.
            int.TryParse(ct, out value);
            return value;
        }

        /// <summary>
        /// Gets the parameter value.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <returns>
        /// Element property value when success, otherwise
        /// return 0.
        /// </returns>
        public static int GetParameterValueInt(SelnevelPrintingPrintTicket cppt, string elementName)
        {
            // Zero also stands for a missing element, an element that is not a parameter, or a
            // non-numeric value.
            int intValue = 0;

            SelnevelPrintSchemaParameter parameter = GetCpsParameter(cppt, elementName);
            if (parameter == null)
            {
                return intValue;
            }

            string ct = parameter.Value;
            int.TryParse(ct, out intValue);
            return intValue;
        }

        /// <summary>
        /// Gets the option's property from currently select name.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="propName">Scored property name.</param>
        /// <returns>
        /// The value or 0, if an error has occurred.
        /// </returns>
        public static int GetOptionCurrentPropertyInt(SelnevelPrintingPrintTicket cppt, string elementName, string propName)
        {
            int intValue = 0;
            if (cppt == null)
            {
                return intValue;
            }

            // Only a Feature yields a value here. A parameter or property element under this name
            // gives 0.
            ISelnevelPrintSchema paper = cppt.GetElement(elementName);
            if (paper == null)
            {
                return intValue;
            }

            SelnevelPrintSchemaFeature paperFeature = paper as SelnevelPrintSchemaFeature;
            if (paperFeature == null)
            {
                return intValue;
            }

            // This looks up the same element name a second time, so capFeature and paperFeature
            // come from the same lookup.
            SelnevelPrintSchemaFeature capFeature = cppt.GetElement(elementName) as SelnevelPrintSchemaFeature;
            if (capFeature == null)
            {
                return intValue;
            }

            SelnevelPrintSchemaOption selOption = capFeature.SelectedOption;
            if (selOption == null)
            {
                return intValue;
            }

            // The selected option is matched back to the option list by display name. If display
            // names repeat, the first option with that name supplies the value.
            foreach (SelnevelPrintSchemaOption option in paperFeature.Options)
            {
                if (option.DisplayName.Equals(selOption.DisplayName))
                {
                    SelnevelPrintSchemaProperty ct = option.GetProperty(propName);
                    // An empty value leaves the result 0. A non-numeric one makes int.Parse throw.
                    if (ct != null && ct.Value.Count() != 0)
                    {
                        intValue = int.Parse(ct.Value);
                    }

                    // Lookup stops at the first display-name match, whether or not it had a value.
                    break;
                }
            }

            return intValue;
        }

        /// <summary>
        /// Gets the option property.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="optDispName">Option's display name.</param>
        /// <param name="propName">Scored property name.</param>
        /// <returns>Value in micrometer unit.</returns>
        public static int GetOptionPropertyInt(SelnevelPrintingPrintTicket cppt, string elementName, string optDispName, string propName)
        {
            // Zero is returned for a missing feature or when no option has this display name.
            int intValue = 0;

            SelnevelPrintSchemaFeature capFeature = GetCpsFeature(cppt, elementName);
            if (capFeature == null)
            {
                return intValue;
            }

            // Matching uses ordinal, case-sensitive equality on the display name. The first match
            // is used.
            foreach (SelnevelPrintSchemaOption option in capFeature.Options)
            {
                if (option.DisplayName.Equals(optDispName))
                {
                    SelnevelPrintSchemaProperty property = option.GetProperty(propName);
                    if (property != null && property.Value.Count() != 0)
                    {
                        // A non-numeric property value throws FormatException instead of returning
                        // 0.
                        intValue = int.Parse(property.Value);
                    }

                    break;
                }
            }

            return intValue;
        }

        /// <summary>
        /// Gets the option property's pixel.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="propName">Scored property name.</param>
        /// <param name="optDispName">Option's display name, if it's null
        /// then use current select option display name instead. </param>
        /// <returns>Value in pixel unit.</returns>
        public static double GetOptionPropertyByPixel(SelnevelPrintingPrintTicket cppt, string elementName, string propName, string optDispName = null)
        {
            double intValue = 0;

            // A null or empty display name falls back to the currently selected option.
            if (string.IsNullOrEmpty(optDispName))
            {
                intValue = GetOptionCurrentPropertyInt(cppt, elementName, propName);
            }
            else
            {
                intValue = GetOptionPropertyInt(cppt, elementName, optDispName, propName);
            }

            // The property values are taken as micrometres and converted to pixels. The 0 fallback
            // converts to a 0-pixel size.
            return SizeUnitConvertUtil.ConvertToPixel(intValue, SizeUnitTypes.Micrometer);
        }

        /// <summary>
        /// Gets the SelnevelPrintSchemaFeature or SelnevelPrintSchemaParameter displaname from select option.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <returns>The display name.</returns>
        public static string GetCurrentDispName(SelnevelPrintingPrintTicket cppt, string elementName)
        {
            if (cppt == null)
            {
                return string.Empty;
            }

            // Only a Feature element has a selected option. Parameters and properties give an
            // empty string here.
            ISelnevelPrintSchema paper = cppt.GetElement(elementName);
            if (paper == null)
            {
                return string.Empty;
            }

            SelnevelPrintSchemaFeature paperFeature = paper as SelnevelPrintSchemaFeature;
            if (paperFeature == null)
            {
                return string.Empty;
            }

            SelnevelPrintSchemaFeature capFeature = cppt.GetElement(elementName) as SelnevelPrintSchemaFeature;
            if (capFeature == null)
            {
                return string.Empty;
            }

            SelnevelPrintSchemaOption selOption = capFeature.SelectedOption;
            if (selOption == null)
            {
                return string.Empty;
            }

            // The display name is returned as shown to the user. Use GetCurrentName for the
            // internal option name.
            return selOption.DisplayName;
        }

        /// <summary>
        /// Gets the name from display name.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="dispName">The display name.</param>
        /// <returns>The name.</returns>
        public static string GetNameFromDispName(SelnevelPrintingPrintTicket cppt, string elementName, string dispName)
        {
            string name = string.Empty;
            // There is no null check on the ticket in this method, so a null ticket throws
            // NullReferenceException.
            ISelnevelPrintSchema paper = cppt.GetElement(elementName);
            if (paper == null)
            {
                return string.Empty;
            }

            SelnevelPrintSchemaFeature paperFeature = paper as SelnevelPrintSchemaFeature;
            if (paperFeature == null)
            {
                return string.Empty;
            }

            // There is no break, so when display names repeat, the Name of the last matching
            // option is returned.
            foreach (SelnevelPrintSchemaOption option in paperFeature.Options)
            {
                if (option.DisplayName.Equals(dispName))
                {
                    name = option.Name;
                }
            }

            return name;
        }

        /// <summary>
        /// Gets the display name from name.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="name">The name.</param>
        /// <returns>Display name.</returns>
        public static string GetDispNameFromName(SelnevelPrintingPrintTicket cppt, string elementName, string name)
        {
            string displayName = string.Empty;
            ISelnevelPrintSchema paper = cppt.GetElement(elementName);
            if (paper == null)
            {
                return string.Empty;
            }

            SelnevelPrintSchemaFeature paperFeature = paper as SelnevelPrintSchemaFeature;
            if (paperFeature == null)
            {
                return string.Empty;
            }

            // Names are compared ordinally. If a Name appears twice, the later option's display
            // name wins.
            foreach (SelnevelPrintSchemaOption option in paperFeature.Options)
            {
                if (option.Name.Equals(name))
                {
                    displayName = option.DisplayName;
                }
            }

            return displayName;
        }

        /// <summary>
        /// Gets the SelnevelPrintSchemaFeature's or SelnevelPrintSchemaParameter's name from select option .
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <returns>The name.</returns>
        public static string GetCurrentName(SelnevelPrintingPrintTicket cppt, string elementName)
        {
            if (cppt == null)
            {
                return string.Empty;
            }

            ISelnevelPrintSchema paper = cppt.GetElement(elementName);
            if (paper == null)
            {
                return string.Empty;
            }

            SelnevelPrintSchemaFeature paperFeature = paper as SelnevelPrintSchemaFeature;
            if (paperFeature == null)
            {
                return string.Empty;
            }

            SelnevelPrintSchemaFeature capFeature = cppt.GetElement(elementName) as SelnevelPrintSchemaFeature;
            if (capFeature == null)
            {
                return string.Empty;
            }

            SelnevelPrintSchemaOption selOption = capFeature.SelectedOption;
            if (selOption == null)
            {
                return string.Empty;
            }

            // This returns the internal option Name, the key used by GetOptionFromName and the
            // dictionary helpers.
            return selOption.Name;
        }

        /// <summary>
        /// Gets current print ticket.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <returns>The current print ticket.</returns>
        public static PrintTicket GetCurrentPrintTicket(SelnevelPrintingPrintTicket cppt)
        {
            // The ticket XML string is encoded as UTF-16 bytes, and PrintTicket parses it from the
            // stream. The stream is not disposed here.
            string ptxmlstr = cppt.CurrentPrintTicketXml;
            MemoryStream printTicketStream = new MemoryStream(Encoding.Unicode.GetBytes(ptxmlstr));
            PrintTicket printTicket = new PrintTicket(printTicketStream);
            return printTicket;
        }

        /// <summary>
        /// Gets the element's property value.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="propName">Scored property name.</param>
        /// <returns>Element's property value.</returns>
        public static int GetParameterPropertyValue(SelnevelPrintingPrintTicket cppt, string elementName, string propName)
        {
            // This applies only to Parameter elements. Features and properties under this name
            // give 0.
            ISelnevelPrintSchema element = cppt.GetElement(elementName);
            if (element == null)
            {
                return 0;
            }

            SelnevelPrintSchemaParameter elementPara = element as SelnevelPrintSchemaParameter;
            if (elementPara == null)
            {
                return 0;
            }

            SelnevelPrintSchemaProperty scoredProperty = elementPara.GetProperty(propName);
            if (scoredProperty == null)
            {
                return 0;
            }

            // A present but non-numeric or empty value makes int.Parse throw instead of returning
            // 0.
            return int.Parse(scoredProperty.Value);
        }

        /// <summary>
        /// Gets the element's property value.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="propName">Scored property name.</param>
        /// <returns>Element's property value.</returns>
        public static int GetPropertyValue(SelnevelPrintingPrintTicket cppt, string elementName, string propName)
        {
            ISelnevelPrintSchema element = cppt.GetElement(elementName);
            if (element == null)
            {
                return 0;
            }

            // This applies only when the element itself is a property. Its child property named
            // propName is read.
            SelnevelPrintSchemaProperty elementProperty = element as SelnevelPrintSchemaProperty;
            if (elementProperty == null)
            {
                return 0;
            }

            SelnevelPrintSchemaProperty scoredProperty = elementProperty.GetProperty(propName);
            if (scoredProperty == null)
            {
                return 0;
            }

            // A non-numeric child value throws FormatException.
            return int.Parse(scoredProperty.Value);
        }

        /// <summary>
        /// Gets the element's property value.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="scoredPropName">ScoredProperty name.</param>
        /// <param name="propName">Scored property name.</param>
        /// <returns>Element's property value.</returns>
        public static int GetPropertyValue(SelnevelPrintingPrintTicket cppt, string elementName, string scoredPropName, string propName)
        {
            ISelnevelPrintSchema element = cppt.GetElement(elementName);
            if (element == null)
            {
                return 0;
            }

            SelnevelPrintSchemaProperty elementProperty = element as SelnevelPrintSchemaProperty;
            if (elementProperty == null)
            {
                return 0;
            }

            // This is a two-level walk: element, then the child named scoredPropName, then that
            // child's propName. Any missing level gives 0.
            SelnevelPrintSchemaProperty scoredProperty = elementProperty.GetProperty(scoredPropName);
            if (scoredProperty == null)
            {
                return 0;
            }

            SelnevelPrintSchemaProperty endProgress = scoredProperty.GetProperty(propName);
            if (endProgress == null)
            {
                return 0;
            }

            // Only the innermost value is parsed, and a non-numeric value throws.
            return int.Parse(endProgress.Value);
        }

        /// <summary>
        /// Gets the element's property value.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="propName">Scored property name.</param>
        /// <param name="scoredPropName">The scored property name.
        /// If is null then propName is parameter name.</param>
        /// <returns>Value by pixel.</returns>
        public static double GetPropertyValueByPixel(SelnevelPrintingPrintTicket cppt, string elementName, string propName, string scoredPropName = null)
        {
            double intValue = 0;

            // With no scoredPropName, propName is read one level under the element. Otherwise it
            // is read two levels under it.
            if (string.IsNullOrEmpty(scoredPropName))
            {
                intValue = GetPropertyValue(cppt, elementName, propName);
            }
            else
            {
                intValue = GetPropertyValue(cppt, elementName, scoredPropName, propName);
            }

            // As in GetOptionPropertyByPixel, the value is treated as micrometres before
            // conversion.
            return SizeUnitConvertUtil.ConvertToPixel(intValue, SizeUnitTypes.Micrometer);
        }
        #endregion

        #region Write

        /// <summary>
        /// Set the select option of element.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="optstr">The string of opt display name.</param>
        /// <param name="optname">The string of opt name.</param>
        /// <param name="commit">if set to <c>true</c> [commit].</param>
        public static void SetElementSelectOption(SelnevelPrintingPrintTicket cppt, string elementName, string optstr, string optname = null, bool commit = true)
        {
            SelnevelPrintSchemaOption opt = null;

            // The display name takes precedence. optname is used only when optstr is null, so
            // passing both selects by display name.
            if (optstr != null)
            {
                opt = GetOptionFromDispName(cppt, elementName, optstr);
            }
            else
            {
                opt = GetOptionFromName(cppt, elementName, optname);
            }

            // An unknown name leaves the ticket untouched and skips validation and commit, even
            // when commit is true.
            if (opt == null)
            {
                return;
            }

            SetElementSelectOption(cppt, elementName, opt, commit);
        }

        /// <summary>
        /// Find the optname by option's display name.
        /// </summary>
        /// <param name="cppt">The selnevel printing ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="optstr">The option's display name.</param>
        /// <returns>option's internal name.</returns>
        public static string GetOptionName(SelnevelPrintingPrintTicket cppt, string elementName, string optstr)
        {
            SelnevelPrintSchemaOption opt = null;
            string optname = string.Empty;
            // A null display name, or one that matches no option, yields an empty string.
            if (optstr != null)
            {
                opt = GetOptionFromDispName(cppt, elementName, optstr);
            }

            if (opt != null)
            {
                optname = opt.Name;
            }

            return optname;
        }

        /// <summary>
        /// Sets the element's property.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="propValue">The property value.</param>
        public static void SetElementProperty(SelnevelPrintingPrintTicket cppt, string elementName, int propValue)
        {
            // There is no null check on the ticket, so a null ticket throws. Only Parameter
            // elements are written. Other kinds are ignored silently.
            ISelnevelPrintSchema element = cppt.GetElement(elementName);
            if (element == null)
            {
                return;
            }

            SelnevelPrintSchemaParameter elementParam = element as SelnevelPrintSchemaParameter;
            if (elementParam == null)
            {
                return;
            }

            // The new value is stored before validation. If Validate returns null, the change
            // stays on the in-memory element but is not committed.
            elementParam.Value = propValue.ToString();

            // Validate before Commit
            PrintTicket validated = cppt.Validate();
            // Commit receives the ticket that Validate returned, not the ticket as edited, so any
            // adjustment made by validation is what gets stored.
            if (validated != null)
            {
                cppt.Commit(validated);
            }
        }

        /// <summary>
        /// Sets the ePPrinter n-up1in1 setting.
        /// </summary>
        /// <param name="cppt">The selnevel print ticket.</param>
        /// <returns>If succeed in setting,return true,otherwise return false</returns>
        public static bool SetEPPrinterNUp1in1Setting(SelnevelPrintingPrintTicket cppt)
        {
            // This returns false when any step of the Feature, Option, ScoredProperty or integer
            // Value path is absent. The ticket is then left unchanged.
            bool flg = false;
            string ptxmlstr = cppt.CurrentPrintTicketXml;
            // The raw ticket XML is edited directly instead of going through the schema objects.
            XDocument xDoc = XDocument.Parse(ptxmlstr);
            // The prefixes are resolved from declarations on the root element, so namespaces
            // declared only on inner elements are not seen.
            XNamespace psf = xDoc.Root.GetNamespaceOfPrefix("psf");
            XNamespace xsi = xDoc.Root.GetNamespaceOfPrefix("xsi");
            // Only top-level features are searched, and the feature must be named exactly
            // "psk:DocumentNUp" as text, prefix included.
            XElement psf_Feature = xDoc.Root.Elements(psf + "Feature")
                .FirstOrDefault(e => e.Attribute("name")?.Value == "psk:DocumentNUp");
            if (psf_Feature != null)
            {
                // Only the first Option and its first ScoredProperty are examined. Further ones
                // are left as they are.
                XElement psf_Option = psf_Feature.Element(psf + "Option");
                if (psf_Option != null)
                {
                    XElement psf_ScoredProperty = psf_Option.Element(psf + "ScoredProperty");
                    if (psf_ScoredProperty != null)
                    {
                        // The value is matched by local name and by an xsi:type attribute whose
                        // text is exactly "xsd:integer".
                        XElement psf_Value = psf_ScoredProperty.Elements().FirstOrDefault(
                            e => e.Name.LocalName == "Value"
                            && e.Attribute(xsi + "type")?.Value == "xsd:integer");
                        if (psf_Value != null)
                        {
                            // Setting the value to 1 makes the ticket ask for one page per sheet.
                            psf_Value.Value = "1";
                            // The whole document is written back as a string. No Validate or
                            // Commit happens here, so the caller must call Commit to apply it.
                            cppt.CurrentPrintTicketXml = xDoc.ToString();
                            flg = true;
                        }
                    }
                }
            }

            return flg;
        }

        /// <summary>
        /// Determines whether the option is selectable.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="optionName">Name of the option.</param>
        /// <returns>
        /// true if the specified option exists and is not constrained; otherwise, false.
        /// </returns>
        public static bool GetConstrainedValue(SelnevelPrintingPrintTicket cppt, string elementName, string optionName)
        {
            // The option is looked up by internal Name, not display name.
            SelnevelPrintSchemaOption capOption = GetOptionFromName(cppt, elementName, optionName);
            if (capOption == null)
            {
                // A missing option reports false, the same as a constrained one, so false alone
                // does not mean the option exists.
                return false;
            }

            return !capOption.Constrained;
        }

        /// <summary>
        /// Determines whether [is exist feature] [the specified cppt].
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <returns>
        /// true if [is exist feature] [the specified cppt]; otherwise, false.
        /// </returns>
        public static bool IsExistFeature(SelnevelPrintingPrintTicket cppt, string elementName)
        {
            // This is true only when the element exists and is a Feature. A Parameter with this
            // name gives false.
            SelnevelPrintSchemaFeature element = GetCpsFeature(cppt, elementName);
            if (element == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is exist parameter] [the specified cppt].
        /// </summary>
        /// <param name="cppt">The cppt.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <returns>
        /// true if [is exist parameter] [the specified cppt]; otherwise, false.
        /// </returns>
        public static bool IsExistParameter(SelnevelPrintingPrintTicket cppt, string elementName)
        {
            // There is no null check on the ticket in this path, so a null ticket throws. A
            // Feature with this name gives false.
            SelnevelPrintSchemaParameter element = GetCpsParameter(cppt, elementName);
            if (element == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is exist option name] [the specified cppt].
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="optionName">The name of option.</param>
        /// <returns>true if [is exist option name] [the specified cppt]; otherwise, false.</returns>
        public static bool IsExistOptionName(SelnevelPrintingPrintTicket cppt, string elementName, string optionName)
        {
            // A null ticket or an empty element or option name gives false before any lookup,
            // unlike the other name-based helpers.
            if (cppt == null || string.IsNullOrEmpty(elementName) || string.IsNullOrEmpty(optionName))
            {
                return false;
            }

            SelnevelPrintSchemaOption capOption = GetOptionFromName(cppt, elementName, optionName);

            return null != capOption;
        }

        /// <summary>
        /// Gets the CPS property name string.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The element name.</param>
        /// <returns>The property name.</returns>
        public static string GetCpsPropertyNameString(SelnevelPrintingPrintTicket cppt, string elementName)
        {
            SelnevelPrintSchemaProperty capProperty = null;
            ISelnevelPrintSchema element = cppt.GetElement(elementName);
            if (element == null)
            {
                return string.Empty;
            }

            // This assumes the element is a property. A Feature or Parameter makes the as-cast
            // yield null, and reading DisplayName then throws.
            capProperty = element as SelnevelPrintSchemaProperty;
            return capProperty.DisplayName;
        }

        /// <summary>
        /// Commit print ticket.
        /// </summary>
        /// <param name="cppt">The cppt.</param>
        /// <returns>
        /// <c>true</c> if succeed, <c>false</c> otherwise.
        /// </returns>
        public static bool Commit(SelnevelPrintingPrintTicket cppt)
        {
            // It returns false without committing when Validate gives null. Edits made earlier
            // then remain uncommitted.
            PrintTicket validated = cppt.Validate();
            if (validated != null)
            {
                cppt.Commit(validated);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the collection of all the options.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <returns>The collection of all the options .</returns>
        public static List<SelnevelPrintSchemaOption> GetCapabilitiesCollection(SelnevelPrintingPrintTicket cppt, string elementName)
        {
            // The result is never null. A missing ticket, a missing element or a non-Feature
            // element all give an empty list.
            List<SelnevelPrintSchemaOption> capabilities = new List<SelnevelPrintSchemaOption>();

            if (cppt == null)
            {
                return capabilities;
            }

            ISelnevelPrintSchema element = cppt.GetElement(elementName);
            if (element == null)
            {
                return capabilities;
            }

            // Get options
            capabilities = SchemaToOption(element);
            return capabilities;
        }

        /// <summary>
        /// Convert schema to option.
        /// </summary>
        /// <param name="cps">The selnevel ticket.</param>
        /// <returns>Collection of option .</returns>
        private static List<SelnevelPrintSchemaOption> SchemaToOption(ISelnevelPrintSchema cps)
        {
            List<SelnevelPrintSchemaOption> capabilities = new List<SelnevelPrintSchemaOption>();

            if (cps == null)
            {
                return capabilities;
            }

            SelnevelPrintSchemaFeature cf = cps as SelnevelPrintSchemaFeature;
            if (cf == null)
            {
                return capabilities;
            }

            // The feature's Options list is returned as it is, so its order matches the ticket's
            // option order.
            capabilities = cf.Options;

            return capabilities;
        }

        /// <summary>
        /// Set the select opt to element.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="opt">The option.</param>
        /// <param name="commit">if set to <c>true</c> [commit].</param>
        public static void SetElementSelectOption(SelnevelPrintingPrintTicket cppt, string elementName, SelnevelPrintSchemaOption opt, bool commit)
        {
            // A non-Feature element ends the call without validating or committing.
            SelnevelPrintSchemaFeature element = cppt.GetElement(elementName) as SelnevelPrintSchemaFeature;
            if (element == null)
            {
                return;
            }

            // A null option leaves the current selection. With commit true, the ticket is still
            // validated and committed.
            if (opt != null)
            {
                element.SelectedOption = opt;
            }

            // With commit false, the selection changes only the in-memory feature. A later Commit
            // call is needed.
            if (commit)
            {
                // Validate before Commit
                PrintTicket validated = cppt.Validate();
                // The validated ticket, not the edited one, is committed. A null from Validate
                // drops the commit with no signal to the caller.
                if (validated != null)
                {
                    cppt.Commit(validated);
                }
            }
        }

        /// <summary>
        /// Gets option by display name.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">The name of capabilities which you want.</param>
        /// <param name="optDispName">Display name of option.</param>
        /// <returns>The Option.</returns>
        private static SelnevelPrintSchemaOption GetOptionFromDispName(SelnevelPrintingPrintTicket cppt, string elementName, string optDispName)
        {
            SelnevelPrintSchemaOption opt = null;
            if (cppt == null)
            {
                return opt;
            }

            ISelnevelPrintSchema element = cppt.GetElement(elementName);
            if (element == null)
            {
                return opt;
            }

            SelnevelPrintSchemaFeature capFeature = element as SelnevelPrintSchemaFeature;
            if (capFeature == null)
            {
                return opt;
            }

            // Selection is by display name. The first option with that name wins when names
            // repeat.
            foreach (SelnevelPrintSchemaOption optTemp in capFeature.Options)
            {
                if (optTemp.DisplayName.Equals(optDispName))
                {
                    opt = optTemp;
                    break;
                }
            }

            return opt;
        }

        /// <summary>
        /// Gets option by name.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">Name of selnevel element .</param>
        /// <param name="optName">The name of option.</param>
        /// <returns>The option.</returns>
        private static SelnevelPrintSchemaOption GetOptionFromName(SelnevelPrintingPrintTicket cppt, string elementName, string optName)
        {
            SelnevelPrintSchemaOption opt = null;
            // There is no null check on the ticket here, unlike the display-name lookup, so a null
            // ticket throws.
            ISelnevelPrintSchema element = cppt.GetElement(elementName);
            if (element == null)
            {
                return opt;
            }

            SelnevelPrintSchemaFeature capFeature = element as SelnevelPrintSchemaFeature;
            if (capFeature == null)
            {
                return opt;
            }

            // The option Name must match exactly and case-sensitively. The first option with that
            // name is returned.
            foreach (SelnevelPrintSchemaOption optTemp in capFeature.Options)
            {
                if (optTemp.Name.Equals(optName))
                {
                    opt = optTemp;
                    break;
                }
            }

            return opt;
        }

        /// <summary>
        /// Gets the cps feature.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">Name of selnevel element .</param>
        /// <returns>The SelnevelPrintSchemaFeature.</returns>
        private static SelnevelPrintSchemaFeature GetCpsFeature(SelnevelPrintingPrintTicket cppt, string elementName)
        {
            SelnevelPrintSchemaFeature element = null;
            if (cppt == null)
            {
                return element;
            }

            // A non-Feature element under this name yields null through the as-cast, and callers
            // treat that as absent.
            ISelnevelPrintSchema schemaElement = cppt.GetElement(elementName);
            if (schemaElement != null)
            {
                element = schemaElement as SelnevelPrintSchemaFeature;
            }

            return element;
        }

        /// <summary>
        /// Gets the cps parameter.
        /// </summary>
        /// <param name="cppt">The selnevel ticket.</param>
        /// <param name="elementName">Name of selnevel element .</param>
        /// <returns>The SelnevelPrintSchemaParameter.</returns>
        private static SelnevelPrintSchemaParameter GetCpsParameter(SelnevelPrintingPrintTicket cppt, string elementName)
        {
            SelnevelPrintSchemaParameter element = null;
            // A null ticket throws here, while GetCpsFeature returns null for one.
            ISelnevelPrintSchema schemaElement = cppt.GetElement(elementName);
            if (schemaElement != null)
            {
                element = schemaElement as SelnevelPrintSchemaParameter;
            }

            return element;
        }
        #endregion
    }
}
