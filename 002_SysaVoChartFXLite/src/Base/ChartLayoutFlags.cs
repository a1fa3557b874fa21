namespace SysaVo.ChartFX.Lite.Base
{
	internal enum ChartLayoutFlags
	{
		#region enum ChartLayoutFlags
		/// <summary>
		/// Mode1 through Mode19 are single bits from 0x1 to 0x40000 and can be combined with each
		/// other.
		/// </summary>
		Mode1 = 1,
		Mode2 = 2,
		Mode3 = 4,
		Mode4 = 8,
		Mode5 = 16,
		Mode6 = 32,
		Mode7 = 64,
		Mode8 = 128,
		Mode9 = 256,
		Mode10 = 512,
		Mode11 = 1024,
		Mode12 = 2048,
		Mode13 = 4096,
		Mode14 = 8192,
		Mode15 = 16384,
		Mode16 = 32768,
		Mode17 = 65536,
		Mode18 = 131072,
		Mode19 = 262144,
		/// <summary>
		/// Mode20 is bit 24 (0x1000000). Bits 20 to 23 are skipped here because Mode25 to Mode35
		/// use them as a field.
		/// </summary>
		Mode20 = (1<<24),
		Mode21 = 0x2000000,
		Mode22 = 0x4000000,
		Mode23 = 0x8000000,
		Mode24 = 0x10000000,
		/// <summary>
		/// Mode25 to Mode35 are counts 1 to 11 in the 4-bit field 0xF00000, not separate flags. For
		/// example, Mode27 (0x300000) equals Mode25 | Mode26, so mask with 0xF00000 and compare the
		/// result instead of testing bits.
		/// </summary>
		Mode25 = 0x100000,
		Mode26 = 0x200000,
		Mode27 = 0x300000,
		Mode28 = 0x400000,
		Mode29 = 0x500000,
		Mode30 = 0x600000,
		Mode31 = 0x700000,
		Mode32 = 0x800000,
		Mode33 = 0x900000,
		Mode34 = 0xA00000,
		Mode35 = 0xB00000
		#endregion
	}
}
