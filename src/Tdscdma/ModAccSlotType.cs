namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
    /// <summary>
    /// The values of the ModAcc Slot Type setting.
    /// </summary>
    internal enum ModAccSlotType
    {
        Traffic = 0,
        Pilot = 1,
    }
}
