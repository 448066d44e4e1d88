// Stand-in for the host framework (not the framework itself): results repeated once per index.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// A collection reads its count attribute, casts that value from long to int, and calls the
    /// given creator once for each index from 0 to count − 1, replacing its groups. CheckState
    /// passes the mode attributes to the count attribute, the index attribute and every attribute
    /// of every group.
    /// </summary>
    public static class RepeatedAttributesCollectionFactory
    {
        public static IRepeatedAttributesCollection CreateRepeatedAttributesCollection(IRFmxAttribute countAttribute, IDriverAttribute indexAttribute, Func<IRepeatedAttributesCollection, int, IRepeatedAttributeGroup> createInstance)
        {
            return new RepeatedAttributesCollection(countAttribute, indexAttribute, createInstance);
        }
    }

    public static class RepeatedAttributeGroupFactory
    {
        public static IRepeatedAttributeGroup CreateRepeatedAttributeGroup(List<IDriverAttribute> attributes, List<IRepeatedAttributesCollection> repeatedAttributesCollections)
        {
            return new RepeatedAttributeGroup(attributes);
        }
    }

    internal sealed class RepeatedAttributeGroup : IRepeatedAttributeGroup
    {
        public RepeatedAttributeGroup(IEnumerable<IDriverAttribute> attributes)
        {
            Attributes = attributes;
        }

        public IEnumerable<IDriverAttribute> Attributes { get; }
    }

    internal sealed class RepeatedAttributesCollection : IRepeatedAttributesCollection
    {
        private readonly Func<IRepeatedAttributesCollection, int, IRepeatedAttributeGroup> createInstance;

        public RepeatedAttributesCollection(IDriverAttribute countAttribute, IDriverAttribute indexAttribute, Func<IRepeatedAttributesCollection, int, IRepeatedAttributeGroup> createInstance)
        {
            CountAttribute = countAttribute;
            IndexAttribute = indexAttribute;
            this.createInstance = createInstance;
        }

        public IDriverAttribute CountAttribute { get; }

        public IDriverAttribute IndexAttribute { get; }

        public IReadOnlyList<IRepeatedAttributeGroup> Groups { get; private set; } = new IRepeatedAttributeGroup[0];

        /// <summary>
        /// Reads the count from the instrument and builds one group per index.
        /// </summary>
        public void QueryCountAttributes(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            CountAttribute.Read(driverOperations);
            Groups = Enumerable.Range(0, (int)(long)CountAttribute.Value).Select(index => createInstance(this, index)).ToList();
        }

        public void CheckState(IEnumerable<IDriverAttribute> modeAttributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities)
        {
            CountAttribute.CheckState(modeAttributes);
            IndexAttribute.CheckState(modeAttributes);
            foreach (var attribute in Groups.SelectMany(group => group.Attributes))
                attribute.CheckState(modeAttributes);
        }
    }
}
