/*
 * Value struct whose two byte arrays are fixed buffers stored inline, so reading them needs unsafe
 * code.
 */
namespace Instrumentation.Instruments
{
    public unsafe struct HARTDDFile
    {
    
        public ushort manufacturer_id;

        public ushort device_type;

        public byte cmd_trim_mode;

        public fixed byte cmd_sensor_trim[9];

        public fixed byte cmd_reset_trim[2];
      
    }
 
}
