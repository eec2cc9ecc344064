using System;

namespace BradaTia.Tool.ISP.IntelHexFile
{
    //
    // 摘要:
    //     Intel HEX 记录
    internal abstract class Record
    {
        /// <summary>
        /// Set by a record's constructor once its data has the length its type needs.
        /// </summary>
        protected bool isAvailable = false;

        public abstract int RecordLength { get; }

        /// <summary>
        /// Only data records carry a load offset.
        /// </summary>
        public virtual UInt16 LoadOffset
        {
            get
            {
                return 0;
            }
        }

        public abstract HexRecordType RecordType { get; }

        public abstract byte[] Data { get; }
    }
}
