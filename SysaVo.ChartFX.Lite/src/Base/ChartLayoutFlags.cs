namespace SysaVo.ChartFX.Lite.Base
{
	internal enum ChartLayoutFlags
	{
		#region enum ChartLayoutFlags
		/// <summary>
		/// Date through Initialized are single bits from 0x1 to 0x40000 and can be combined with each
		/// other.
		/// </summary>
		Date = 1,
		Users = 2,
		Trial = 4,
		Version = 8,
		Product = 16,
		Company = 32,
		Extra = 64,
		Language = 128,
		Edition = 256,
		Expiry = 512,
		Reseller = 1024,
		Serial = 2048,
		RegisteredTo = 4096,
		Domain = 8192,
		Machine = 16384,
		Level = 32768,
		PrimaryKey = 65536,
		SecondaryKey = 131072,
		Initialized = 262144,
		/// <summary>
		/// Validated is bit 24 (0x1000000). Bits 20 to 23 are skipped here because RegistryError to NoSeparator
		/// use them as a field.
		/// </summary>
		Validated = (1<<24),
		Valid = 0x2000000,
		Watermark = 0x4000000,
		DesignTime = 0x8000000,
		CallerLicensed = 0x10000000,
		/// <summary>
		/// RegistryError to NoSeparator are counts 1 to 12 in the 4-bit field 0xF00000, not separate flags. For
		/// example, NoData (0x300000) equals RegistryError | NotFound, so mask with 0xF00000 and compare the
		/// result instead of testing bits.
		/// </summary>
		RegistryError = 0x100000,
		NotFound = 0x200000,
		NoData = 0x300000,
		AccessDenied = 0x400000,
		Expired = 0x500000,
		Invalid = 0x600000,
		VerifyError = 0x700000,
		BadSignature = 0x800000,
		NoKey = 0x900000,
		NoHashProvider = 0xA00000,
		BadEncoding = 0xB00000,
		NoSeparator = 0xC00000
		#endregion
	}
}
