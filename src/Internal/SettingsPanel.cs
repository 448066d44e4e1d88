using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.ModAcc.Internal
{
    /// <summary>
    /// Gives the host the writable ModAcc settings to show, in the order they were made.
    /// </summary>
    internal sealed class SettingsPanel : IMeasurementSettingsPanel
    {
        public IEnumerable<IDriverAttribute> GetSettings(IEnumerable<IDriverAttribute> modeAttributes)
        {
            return modeAttributes.Where(attribute => attribute.Folder == MeasurementAttributes.MeasurementFolder && attribute.Access == AttributeAccess.ReadWrite).ToList();
        }
    }
}
