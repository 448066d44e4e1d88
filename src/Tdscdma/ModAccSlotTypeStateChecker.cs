using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
    /// <summary>
    /// Holds where the ModAcc Slot Type setting among the mode attributes has the given slot type.
    /// </summary>
    internal sealed class ModAccSlotTypeStateChecker : IStateChecker
    {
        private static readonly string SlotTypeTag = AttributeTag.ModAccSlotType.ToString();
        private readonly ModAccSlotType slotType;

        public ModAccSlotTypeStateChecker(ModAccSlotType slotType)
        {
            this.slotType = slotType;
        }

        public bool CheckState(IEnumerable<IDriverAttribute> modeAttributes)
        {
            return Equals(AttributeUtility.GetAttributeFromTag(modeAttributes, SlotTypeTag)?.Value, (long)slotType);
        }
    }
}
