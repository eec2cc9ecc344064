// Stand-in for a real instrument: the base of every simulated device. A device reads what the
// program writes to its end of a pty pair and answers from its own state.
using System;
using System.IO;
using System.Linq;

namespace Stubs.Devices
{
    public abstract class Device
    {
        /// <summary>Answers on the port until the stream ends or Stop is called.</summary>
        public abstract void Serve(Stream port);

        /// <summary>Takes the words after KIND and PATH on the command line.</summary>
        public virtual void Configure(string[] args)
        {
        }

        public volatile bool Stopped;

        public void Stop()
        {
            Stopped = true;
        }

        /// <summary>The device class whose name, less "Device", is the kind (case-insensitive).</summary>
        public static Device Create(string kind)
        {
            Type type = typeof(Device).Assembly.GetTypes().FirstOrDefault(t => typeof(Device).IsAssignableFrom(t) && !t.IsAbstract &&
                string.Equals(t.Name.Replace("Device", ""), kind, StringComparison.OrdinalIgnoreCase));
            if (type == null)
                throw new ArgumentException("unknown device kind " + kind);
            return (Device)Activator.CreateInstance(type);
        }
    }
}
