// Stand-in for the host framework (not the framework itself): the attributes it makes for a
// measurement, and how it finds them again.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    public interface IRFmxAttribute : IDriverAttribute
    {
    }

    /// <summary>
    /// One attribute: what describes it, its value, and how that value is parsed, checked, shown
    /// and read from the instrument.
    /// </summary>
    internal sealed class RFmxAttribute : IRFmxAttribute
    {
        public int Id { get; set; }
        public string Tag { get; set; }
        public string DisplayName { get; set; }
        public string Folder { get; set; }
        public string SelectorString { get; set; }
        public AttributeAccess Access { get; set; }
        public object Value { get; set; }
        public Units Units { get; set; }
        public IStateChecker StateChecker { get; set; }
        public bool IsAvailable { get; private set; }

        /// <summary>Gives null where the text is not a value of the attribute's type.</summary>
        public Func<string, object> Parse { get; set; } = text => null;
        /// <summary>Gives why a value is refused, or null where it is taken.</summary>
        public Func<object, string> Refuse { get; set; } = value => null;
        public Func<object, object> Coerce { get; set; } = value => value;
        public Func<object, string> Format { get; set; }
        /// <summary>Null where the attribute is not read from the instrument.</summary>
        public Func<IDriverOperations, object> Reader { get; set; }

        public string Text { get { return Format != null ? Format(Value) : UnitText.Append(Convert.ToString(Value, CultureInfo.InvariantCulture), Units); } }

        public void SetValue(string text)
        {
            var value = Parse(text);
            var reason = value == null ? "is not a value of this setting" : Refuse(value);
            if (reason != null)
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "{0}: {1} {2}.", DisplayName, text, reason));
            Value = Coerce(value);
        }

        public void Read(IDriverOperations driverOperations)
        {
            if (Reader != null)
                Value = Coerce(Reader(driverOperations));
        }

        public void CheckState(IEnumerable<IDriverAttribute> modeAttributes)
        {
            IsAvailable = StateChecker.CheckState(modeAttributes);
        }
    }

    public static class AttributeFactory
    {
        public delegate Complex[] FetchComplexTraceArrayDelegate(IDriverOperations driverOperations, string selectorString);

        public delegate (double X0, double Dx, double[] Values) FetchAnalogWaveformDelegate(IDriverOperations driverOperations, string selectorString);

        public delegate (double X, double Y)[] FetchPointTraceDelegate(IDriverOperations driverOperations, string selectorString);

        public static IRFmxAttribute CreateMeasurementEnabledAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int tag, int tracesEnabledTag, Dictionary<string, int> selectorString, bool isMeasurementAttribute, bool isResult, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, bool defaultValue)
        {
            return CreateBooleanAttribute(access, updateBehavior, tag, selectorString, isMeasurementAttribute, isResult, attributeDisplayName, attributeTag, folderHintsString, stateChecker, defaultValue, true);
        }

        public static IRFmxAttribute CreateBooleanAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int tag, Dictionary<string, int> selectorString, bool isMeasurementAttribute, bool isResult, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, bool defaultValue, bool isVisible)
        {
            var attribute = Create(access, tag, selectorString, attributeDisplayName, attributeTag, folderHintsString, stateChecker, defaultValue, Units.None, value => value != 0);
            attribute.Parse = text => bool.TryParse(text, out var value) ? value : null;
            return attribute;
        }

        public static IRFmxAttribute CreateBooleanEnumAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int tag, Dictionary<string, int> selectorString, bool isMeasurementAttribute, bool isResult, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, bool defaultValue, bool isVisible)
        {
            return CreateBooleanAttribute(access, updateBehavior, tag, selectorString, isMeasurementAttribute, isResult, attributeDisplayName, attributeTag, folderHintsString, stateChecker, defaultValue, isVisible);
        }

        /// <summary>
        /// Takes a choice's name, or its value as a number, and shows the choice's name.
        /// </summary>
        public static IRFmxAttribute CreateEnumAttribute<T>(AttributeAccess access, UpdateBehavior updateBehavior, int tag, Dictionary<string, int> selectorString, bool isMeasurementAttribute, bool isResult, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, Dictionary<T, string> choices, T defaultValue, bool isVisible, bool isBitField)
        {
            var attribute = Create(access, tag, selectorString, attributeDisplayName, attributeTag, folderHintsString, stateChecker, defaultValue, Units.None, value => Convert.ChangeType((long)value, typeof(T), CultureInfo.InvariantCulture));
            attribute.Parse = text => choices.Where(choice => string.Equals(choice.Value, text, StringComparison.OrdinalIgnoreCase)).Select(choice => (object)choice.Key).FirstOrDefault()
                ?? (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? Convert.ChangeType(number, typeof(T), CultureInfo.InvariantCulture) : null);
            attribute.Refuse = value => choices.ContainsKey((T)value) ? null : "is not one of " + string.Join(", ", choices.Values);
            attribute.Format = value => choices.TryGetValue((T)value, out var name) ? name : Convert.ToString(value, CultureInfo.InvariantCulture);
            return attribute;
        }

        public static IRFmxAttribute CreateIntegerAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int tag, Dictionary<string, int> selectorString, bool isMeasurementAttribute, bool isResult, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, long defaultValue, IUnitsChecker unitsChecker, DefaultIntegerRangeChecker rangeChecker, bool isVisible)
        {
            var attribute = CreateInteger(access, tag, selectorString, attributeDisplayName, attributeTag, folderHintsString, stateChecker, defaultValue, unitsChecker);
            attribute.Refuse = value => rangeChecker.Refuse((long)value);
            return attribute;
        }

        /// <summary>
        /// An integer that is brought into its range instead of being refused.
        /// </summary>
        public static IRFmxAttribute CreateIntegerCoercibleAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int tag, Dictionary<string, int> selectorString, bool isMeasurementAttribute, bool isResult, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, long defaultValue, IUnitsChecker unitsChecker, Range range, bool isVisible)
        {
            var attribute = CreateInteger(access, tag, selectorString, attributeDisplayName, attributeTag, folderHintsString, stateChecker, defaultValue, unitsChecker);
            attribute.Coerce = value => range.Coerce((long)value);
            return attribute;
        }

        public static IRFmxAttribute CreateDoubleAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int tag, Dictionary<string, int> selectorString, bool isMeasurementAttribute, bool isResult, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, double defaultValue, IUnitsChecker unitsChecker, DefaultDoubleRangeChecker rangeChecker, IDoubleFormatter formatter, bool isVisible)
        {
            var attribute = CreateDouble(access, tag, selectorString, attributeDisplayName, attributeTag, folderHintsString, stateChecker, defaultValue, unitsChecker, rangeChecker);
            attribute.Format = value => formatter.Format((double)value, attribute.Units);
            return attribute;
        }

        public static IRFmxAttribute CreateDoubleAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int tag, Dictionary<string, int> selectorString, bool isMeasurementAttribute, bool isResult, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, double defaultValue, IUnitsChecker unitsChecker, DefaultDoubleRangeChecker rangeChecker, int decimals, DoubleFormattingMode formattingMode, bool isVisible)
        {
            var attribute = CreateDouble(access, tag, selectorString, attributeDisplayName, attributeTag, folderHintsString, stateChecker, defaultValue, unitsChecker, rangeChecker);
            attribute.Format = value => UnitText.Append(((double)value).ToString("F" + decimals, CultureInfo.InvariantCulture), attribute.Units);
            return attribute;
        }

        public static IRFmxAttribute CreateComplexSingleArrayAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int tag, Dictionary<string, int> selectorString, bool isMeasurementAttribute, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, SingleElementSelectorStringsBuilder selectorStringsBuilder, FetchComplexTraceArrayDelegate fetchArrayDelegate, IUnitsChecker unitsChecker, IEnumerable<string> polarNames)
        {
            var attribute = Create(access, tag, selectorString, attributeDisplayName, attributeTag, folderHintsString, stateChecker, null, unitsChecker.Units, null);
            attribute.Reader = driverOperations => fetchArrayDelegate(driverOperations, selectorStringsBuilder.SelectorString);
            return attribute;
        }

        public static IRFmxAttribute CreatePointWaveformAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int tag, Dictionary<string, int> selectorString, bool isMeasurementAttribute, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, FetchPointTraceDelegate fetchPointTraceDelegate, Units xUnits, IUnitsChecker yUnitsChecker)
        {
            var attribute = Create(access, tag, selectorString, attributeDisplayName, attributeTag, folderHintsString, stateChecker, null, yUnitsChecker.Units, null);
            attribute.Reader = driverOperations => fetchPointTraceDelegate(driverOperations, attribute.SelectorString);
            return attribute;
        }

        public static IRFmxAttribute CreateFloatWaveformAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int tag, Dictionary<string, int> selectorString, bool isMeasurementAttribute, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, FetchAnalogWaveformDelegate fetchAnalogWaveformDelegate, IUnitsChecker unitsChecker, Units xUnits, double xIncrement)
        {
            var attribute = Create(access, tag, selectorString, attributeDisplayName, attributeTag, folderHintsString, stateChecker, null, unitsChecker.Units, null);
            attribute.Reader = driverOperations => fetchAnalogWaveformDelegate(driverOperations, attribute.SelectorString);
            return attribute;
        }

        private static RFmxAttribute CreateInteger(AttributeAccess access, int tag, Dictionary<string, int> selectorString, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, long defaultValue, IUnitsChecker unitsChecker)
        {
            var attribute = Create(access, tag, selectorString, attributeDisplayName, attributeTag, folderHintsString, stateChecker, defaultValue, unitsChecker.Units, value => (long)value);
            attribute.Parse = text => long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : null;
            return attribute;
        }

        private static RFmxAttribute CreateDouble(AttributeAccess access, int tag, Dictionary<string, int> selectorString, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, double defaultValue, IUnitsChecker unitsChecker, DefaultDoubleRangeChecker rangeChecker)
        {
            var attribute = Create(access, tag, selectorString, attributeDisplayName, attributeTag, folderHintsString, stateChecker, defaultValue, unitsChecker.Units, value => value);
            attribute.Parse = text => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : null;
            attribute.Refuse = value => rangeChecker.Refuse((double)value);
            return attribute;
        }

        /// <summary>
        /// A result (read specially, or read-only with an id) is read from the instrument by its id
        /// and selector string, and fromInstrument turns the number read into its value.
        /// </summary>
        private static RFmxAttribute Create(AttributeAccess access, int tag, Dictionary<string, int> selectorString, string attributeDisplayName, string attributeTag, string folderHintsString, IStateChecker stateChecker, object defaultValue, Units units, Func<double, object> fromInstrument)
        {
            var attribute = new RFmxAttribute
            {
                Id = tag,
                Tag = attributeTag,
                DisplayName = attributeDisplayName,
                Folder = folderHintsString,
                SelectorString = SingleElementSelectorStringsBuilder.Build(selectorString),
                Access = access,
                Value = defaultValue,
                Units = units,
                StateChecker = stateChecker,
            };
            if (access == AttributeAccess.RFmxSpecificRead || (access == AttributeAccess.ReadOnly && tag != 0))
                attribute.Reader = driverOperations => fromInstrument(driverOperations.GetAttribute(attribute.SelectorString, tag));
            return attribute;
        }
    }

    public sealed class SingleElementSelectorStringsBuilder
    {
        public SingleElementSelectorStringsBuilder(Dictionary<string, int> selectorString)
        {
            SelectorString = Build(selectorString);
        }

        public string SelectorString { get; }

        /// <summary>The selector dictionary as the instrument names it: Signal::0/Result::0.</summary>
        internal static string Build(Dictionary<string, int> selectorString)
        {
            return string.Join("/", selectorString.Select(selector => selector.Key + "::" + selector.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public static class AttributeUtility
    {
        public static IDriverAttribute GetAttributeFromTag(IEnumerable<IDriverAttribute> attributes, string tag)
        {
            return attributes.FirstOrDefault(attribute => attribute.Tag == tag);
        }

        public static IRepeatedAttributesCollection GetRepeatedAttributesCollectionFromIndexTag(IEnumerable<IRepeatedAttributesCollection> collections, string indexTag)
        {
            return collections.FirstOrDefault(collection => collection.IndexAttribute.Tag == indexTag);
        }
    }
}
