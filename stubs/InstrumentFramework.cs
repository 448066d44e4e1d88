// Stand-in for the host framework (not the framework itself): the enums the plug-in uses.
namespace NationalInstruments.InstrumentFramework
{
    public enum AttributeAccess
    {
        ReadWrite,
        ReadOnly,
        RFmxSpecificRead,
    }

    public enum UpdateBehavior
    {
        Immediate,
        Committed,
        MustCommit,
        WriteInvalidates,
    }

    public enum Units
    {
        None,
        Unitless,
        Percent,
        Percentage,
        Degree,
        Ppm,
        DbPower,
        DbRel,
        Decibel,
        Hertz,
        Seconds,
        Chip,
        Slot,
    }

    public enum DoubleFormattingMode
    {
        FixedDecimalPoints,
    }
}
