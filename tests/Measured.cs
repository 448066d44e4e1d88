/*
 * Test helpers that build an example host around the ModAcc factory, apply "Tag=value" settings in
 * order, and update the host from recording.txt. Lines can be added to that recording to override
 * values. The helpers also look up a result by its display name.
 */
using Example;
using Instrument;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ModAcc.Tests
{
    /// <summary>
    /// The measurement as the example host joins it, on the example's recording.
    /// </summary>
    internal static class Measured
    {
        public static IMeasurementFactory Factory()
        {
            // Loads the Tdscdma.ModAcc assembly by name and asks the host to find the factory
            // under "ModAcc" and "Tdscdma".
            return Host.FindFactory(Assembly.Load("Tdscdma.ModAcc"), "ModAcc", "Tdscdma");
        }

        public static Host NewHost(params string[] settings)
        {
            var host = new Host(Factory());
            // Settings are applied one at a time in the given order, so a refused setting throws
            // before any later one is applied.
            foreach (var setting in settings)
                host.Apply(setting);
            return host;
        }

        /// <summary>The example's recording, with the lines given replacing its own.</summary>
        public static RecordedInstrument Recording(params string[] replacedLines)
        {
            // The replacing lines follow the file's own lines; recording.txt is opened relative to
            // the current directory.
            return new RecordedInstrument(File.ReadLines("recording.txt").Concat(replacedLines));
        }

        public static Host Measure(params string[] settings)
        {
            var host = NewHost(settings);
            host.Update(Recording());
            return host;
        }

        public static IDriverAttribute Result(this Host host, string displayName)
        {
            // Single throws when no result, or more than one result, has this display name.
            return host.Results.Single(result => result.DisplayName == displayName);
        }
    }
}
