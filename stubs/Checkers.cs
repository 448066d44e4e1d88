// Stand-in for the host framework (not the framework itself): the state, units and range
// checkers and the formatters an attribute is made with.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// Decides from the mode attributes whether an attribute is available.
    /// </summary>
    public interface IStateChecker
    {
        bool CheckState(IEnumerable<IDriverAttribute> modeAttributes);
    }

    public sealed class DefaultStateChecker : IStateChecker
    {
        public bool CheckState(IEnumerable<IDriverAttribute> modeAttributes)
        {
            return true;
        }
    }

    /// <summary>
    /// Holds while the measurement's enabled attribute is true.
    /// </summary>
    public sealed class MeasurementResultStateChecker : IStateChecker
    {
        private readonly string measurementEnabledTag;

        public MeasurementResultStateChecker(string measurementEnabledTag)
        {
            this.measurementEnabledTag = measurementEnabledTag;
        }

        public bool CheckState(IEnumerable<IDriverAttribute> modeAttributes)
        {
            return IsTrue(modeAttributes, measurementEnabledTag);
        }

        internal static bool IsTrue(IEnumerable<IDriverAttribute> modeAttributes, string tag)
        {
            return AttributeUtility.GetAttributeFromTag(modeAttributes, tag)?.Value is true;
        }
    }

    /// <summary>
    /// Holds while both the measurement and its traces are enabled.
    /// </summary>
    public sealed class MeasurementTraceStateChecker : IStateChecker
    {
        private readonly string measurementEnabledTag;
        private readonly string traceEnabledTag;

        public MeasurementTraceStateChecker(string measurementEnabledTag, string traceEnabledTag)
        {
            this.measurementEnabledTag = measurementEnabledTag;
            this.traceEnabledTag = traceEnabledTag;
        }

        public bool CheckState(IEnumerable<IDriverAttribute> modeAttributes)
        {
            return MeasurementResultStateChecker.IsTrue(modeAttributes, measurementEnabledTag) && MeasurementResultStateChecker.IsTrue(modeAttributes, traceEnabledTag);
        }
    }

    /// <summary>
    /// Holds while all of its checkers hold.
    /// </summary>
    public sealed class VisibilityStateChecker : IStateChecker
    {
        private readonly List<IStateChecker> stateCheckers;

        public VisibilityStateChecker(List<IStateChecker> stateCheckers)
        {
            this.stateCheckers = stateCheckers;
        }

        public bool CheckState(IEnumerable<IDriverAttribute> modeAttributes)
        {
            return stateCheckers.All(stateChecker => stateChecker.CheckState(modeAttributes));
        }
    }

    public interface IUnitsChecker
    {
        Units Units { get; }
    }

    public sealed class DefaultMetricUnitsChecker : IUnitsChecker
    {
        public DefaultMetricUnitsChecker(Units units)
        {
            Units = units;
        }

        public Units Units { get; }
    }

    public sealed class DefaultIntegerUnitsChecker : IUnitsChecker
    {
        public DefaultIntegerUnitsChecker(Units units)
        {
            Units = units;
        }

        public Units Units { get; }
    }

    public sealed class DefaultIntegerRangeChecker
    {
        private readonly long minimum;
        private readonly long maximum;

        public DefaultIntegerRangeChecker(long minimum, long maximum)
        {
            this.minimum = minimum;
            this.maximum = maximum;
        }

        internal string Refuse(long value)
        {
            return value < minimum || value > maximum ? string.Format(CultureInfo.InvariantCulture, "is outside {0} to {1}", minimum, maximum) : null;
        }
    }

    public sealed class DefaultDoubleRangeChecker
    {
        private readonly double minimum;
        private readonly double maximum;

        public DefaultDoubleRangeChecker(double minimum, double maximum)
        {
            this.minimum = minimum;
            this.maximum = maximum;
        }

        internal string Refuse(double value)
        {
            return value < minimum || value > maximum ? string.Format(CultureInfo.InvariantCulture, "is outside {0} to {1}", minimum, maximum) : null;
        }
    }

    /// <summary>
    /// A range that brings a value into it rather than refusing it.
    /// </summary>
    public sealed class Range
    {
        private readonly long minimum;
        private readonly long maximum;

        public Range(long minimum, long maximum)
        {
            this.minimum = minimum;
            this.maximum = maximum;
        }

        internal long Coerce(long value)
        {
            return Math.Clamp(value, minimum, maximum);
        }
    }

    public interface IDoubleFormatter
    {
        string Format(double value, Units units);
    }

    public sealed class PercentageFormatter : IDoubleFormatter
    {
        public string Format(double value, Units units)
        {
            return value.ToString("F2", CultureInfo.InvariantCulture) + " %";
        }
    }

    public sealed class LogUnitsFormatter : IDoubleFormatter
    {
        public string Format(double value, Units units)
        {
            return UnitText.Append(value.ToString("F2", CultureInfo.InvariantCulture), units);
        }
    }

    /// <summary>
    /// Shows a frequency in Hz, kHz, MHz or GHz, whichever keeps the number under a thousand.
    /// </summary>
    public sealed class FrequencyFormatter : IDoubleFormatter
    {
        private static readonly string[] Prefixes = { "", "k", "M", "G" };

        public string Format(double value, Units units)
        {
            var prefix = 0;
            while (prefix < Prefixes.Length - 1 && Math.Abs(value) >= 1000)
            {
                value /= 1000;
                prefix++;
            }
            return value.ToString("F3", CultureInfo.InvariantCulture) + " " + Prefixes[prefix] + UnitText.Symbol(units);
        }
    }

    internal static class UnitText
    {
        public static string Symbol(Units units)
        {
            switch (units)
            {
                case Units.Percent:
                case Units.Percentage: return "%";
                case Units.Degree: return "deg";
                case Units.Ppm: return "ppm";
                case Units.DbPower: return "dBm";
                case Units.DbRel:
                case Units.Decibel: return "dB";
                case Units.Hertz: return "Hz";
                case Units.Seconds: return "s";
                case Units.Chip: return "chips";
                case Units.Slot: return "slots";
                default: return string.Empty;
            }
        }

        public static string Append(string number, Units units)
        {
            var symbol = Symbol(units);
            return symbol.Length == 0 ? number : number + " " + symbol;
        }
    }
}
