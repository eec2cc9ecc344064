/*
 * Defines one device model on top of NXP_ARM_Cortex, with a fixed signature and sector range 0 to
 * 28; each constructor chooses the active sector span and fock.
 */
namespace BradaTia.Tool.ISP.Devices
{
    public class LPC1768 : NXP_ARM_Cortex
    {
    	private const ulong SIGNATURE = 0x26013F37;
    	
    	private const byte MIN_SECTOR = 0;
    	private const byte MAX_SECTOR = 28;
    	
    	
    	public LPC1768(byte startSector, byte endSector, ulong fock)
    		:base(startSector, endSector, MIN_SECTOR, MAX_SECTOR, fock, SIGNATURE)
    	{}
    	
    	/// <summary>
    	/// Selects the whole sector range; the parameterless constructor below also uses fock
    	/// 12000.
    	/// </summary>
    	public LPC1768(ulong fock)
            :base(MIN_SECTOR, MAX_SECTOR, MIN_SECTOR, MAX_SECTOR, fock, SIGNATURE)
    	{}
    	
    	public LPC1768()
    		:base(MIN_SECTOR, MAX_SECTOR, MIN_SECTOR, MAX_SECTOR, 12000, SIGNATURE)
    	{}
    }
}
