#if !COMPACT_NET_FRAMEWORK
using System.ComponentModel;
using System.Windows.Forms;
#endif


namespace EVTARIX.obvoDex.EVM
{
    /// <summary>
    /// Used by Controls to communicate to the Software
    /// </summary>
    public class StatusObject
    {
        public WhatHappened State;
        public byte RegisterNumber;
        public byte BitPosition;
    }




    /// <summary>
    /// Used by Software for a summary of the Device's Registers
    /// </summary>
    public class RegStruct
    {
        public byte ShadowValue = 0;
        public Bit[] Bit = new Bit[8];

        public RegStruct()
        {
            for (int b = 0; b < Bit.Length; b++)
                Bit[b] = new Bit();
        }
    }

    public class Bit
    {
        public bool ReadEnabled;
        public bool WriteEnabled;

        public Bit()
        {
            ReadEnabled = true;
            WriteEnabled = true;
        }
    }


    /// <summary>
    /// Used by the EVMSoftware to keep track of which editor was initiating the last update.
    /// </summary>
    public enum Editor
    {
        Grid,
        Hardware,
        Control,
        File
    }



    /// <summary>
    /// Used by the EVMSoftware to keep track of which operation was last performed
    /// </summary>
    public enum LastReadOperation
    {
        Nothing,
        SingleRegister,
        AllRegisters,
        AllShownRegisters,
        BlockOfRegisters
    }


    /// <summary>
    /// Used for passing status information to the EVMSoftware from REGISTERGRIDs, REGISTERCONTROLs and REGISTERFILEs
    /// </summary>
    public enum WhatHappened
    {
        RegisterValueEdited_ByGrid,
        RegisterValueEdited_ByHardware,
        RegisterValueEdited_ByControl,
        RegisterValueEdited_ByFile,
        WriteButtonClicked,
        ReadButtonClicked,
        BitClicked,
        BitHovered,
        BitHoverEnd
    }

}
