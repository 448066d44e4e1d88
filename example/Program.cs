/*
 * Loads the ModAcc measurement from the Tdscdma.ModAcc assembly and wraps it in a Host. It applies
 * the command-line settings, updates the host from a recorded measurement file, and then prints
 * the settings, the settings panel, the scalar results, the per-channel results and the start of
 * each trace. Settings are applied before host.Update, and everything printed is read after it.
 * Trace points are fetched from the same recorded instrument that was passed to Update.
 */
using Instrument;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Example
{
    /// <summary>
    /// Starts the ModAcc measurement on a recorded measurement:
    /// Example &lt;recording&gt; [Tag=value ...]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Without a recording path there is nothing to replay, so the usage goes to standard
            // error and the exit code is 2; a full run returns 0.
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: Example <recording> [Tag=value ...]");
                return 2;
            }
            // Assembly.Load throws when the Tdscdma.ModAcc assembly cannot be found, and nothing
            // here catches that.
            var factory = Host.FindFactory(Assembly.Load("Tdscdma.ModAcc"), "ModAcc", "Tdscdma");
            var host = new Host(factory);
            Console.WriteLine("{0} ({1}), enabled attribute {2}", host.Measurement.Name, host.Measurement.ShortName, factory.MeasurementEnabledAttributeIdentifier);
            // Every argument after the recording path is a Tag=value setting, applied in
            // command-line order. One refused with an ArgumentException is reported and skipped,
            // and the rest still apply; any other exception ends the program.
            foreach (var setting in args.Skip(1))
            {
                try
                {
                    host.Apply(setting);
                }
                catch (ArgumentException refused)
                {
                    Console.WriteLine("Refused: " + refused.Message);
                }
            }
            var instrument = new RecordedInstrument(File.ReadLines(args[0]));
            host.Update(instrument);

            Console.WriteLine();
            Console.WriteLine("Settings:");
            foreach (var setting in host.ModeAttributes)
                Console.WriteLine("  {0} = {1}", setting.Tag, setting.Text);
            Console.WriteLine("Settings panel:");
            foreach (var setting in host.Measurement.SettingsPanel.GetSettings(host.ModeAttributes))
                Console.WriteLine("  {0}: {1}", setting.DisplayName, setting.Text);

            Console.WriteLine();
            Console.WriteLine("Results:");
            foreach (var result in host.Results)
                Console.WriteLine("  {0}: {1}", result.DisplayName, Shown(result));

            Console.WriteLine();
            foreach (var collection in host.ResultCollections)
            {
                Console.WriteLine("{0}: {1}", collection.CountAttribute.DisplayName, Shown(collection.CountAttribute));
                // A group's position in Groups is printed as its channel number, so channels count
                // from 0.
                for (var index = 0; index < collection.Groups.Count; index++)
                    Console.WriteLine("  Channel {0}: {1}", index, string.Join(", ", collection.Groups[index].Attributes.Select(attribute => attribute.DisplayName + " " + Shown(attribute))));
            }

            Console.WriteLine();
            Console.WriteLine("Traces:");
            foreach (var trace in host.Traces)
            {
                // Fetch runs only for an available trace, and only the first three points print,
                // in invariant G4 form: X 12.3456 and Y -0.000123456 show as (12.35, -0.0001235).
                // The trailing ... is added even when fewer than three points come back.
                var points = trace.IsAvailable ? string.Join(" ", trace.Fetch(instrument).Take(3).Select(point => string.Format(CultureInfo.InvariantCulture, "({0:G4}, {1:G4})", point.X, point.Y))) + " ..." : "unavailable";
                // A trace whose XAxisLabel is null is shown with I/Q in its place.
                Console.WriteLine("  {0} [{1}]: {2}", trace.Label, trace.XAxisLabel ?? "I/Q", points);
            }
            return 0;
        }

        /// <summary>
        /// An attribute that is not available prints as unavailable rather than as whatever its
        /// Text holds.
        /// </summary>
        private static string Shown(IDriverAttribute attribute)
        {
            return attribute.IsAvailable ? attribute.Text : "unavailable";
        }
    }
}
