// Stand-in for the instrument: answers attribute reads and trace fetches from a recorded
// measurement, a small text file. It computes nothing; what the recording lacks is an error.
//
// One entry a line; blank lines and lines starting with # are skipped:
//   attribute <selector string> <attribute id> <value>
//   trace <selector string> <trace name> <x0> <dx> <value> <value> ...
// A later line for the same attribute or trace replaces an earlier one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace Instrument
{
    public sealed class RecordedInstrument : IDriverOperations
    {
        private readonly Dictionary<(string, int), double> attributes = new Dictionary<(string, int), double>();
        private readonly Dictionary<(string, string), double[]> traces = new Dictionary<(string, string), double[]>();

        public RecordedInstrument(IEnumerable<string> lines)
        {
            foreach (var line in lines)
            {
                var fields = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0 || fields[0].StartsWith("#", StringComparison.Ordinal))
                    continue;
                var numbers = fields.Skip(3).Select(field => double.Parse(field, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
                if (fields[0] == "attribute" && numbers.Length == 1)
                    attributes[(fields[1], int.Parse(fields[2], CultureInfo.InvariantCulture))] = numbers[0];
                else if (fields[0] == "trace" && numbers.Length >= 2)
                    traces[(fields[1], fields[2])] = numbers;
                else
                    throw new FormatException("Not a recording line: " + line);
            }
        }

        public double GetAttribute(string selectorString, int attributeId)
        {
            if (attributes.TryGetValue((selectorString, attributeId), out var value))
                return value;
            throw new KeyNotFoundException(string.Format(CultureInfo.InvariantCulture, "The recording has no attribute {0} at {1}.", attributeId, selectorString));
        }

        public double[] FetchTrace(string selectorString, string traceName, out double x0, out double dx)
        {
            if (!traces.TryGetValue((selectorString, traceName), out var trace))
                throw new KeyNotFoundException(string.Format(CultureInfo.InvariantCulture, "The recording has no trace {0} at {1}.", traceName, selectorString));
            x0 = trace[0];
            dx = trace[1];
            return trace.Skip(2).ToArray();
        }
    }
}
