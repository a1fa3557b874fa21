/*
 * Decodes a license payload and decides whether the license is usable now. The constructors set
 * trial defaults. LoadLicense then hands licenseText to LicenseManager2.ParseLicense and
 * base64-decodes the payload it returns. It reads the optional binary fields whose bits are set in
 * a flags word, then calls ValidateLicense, which picks the effective key and checks the expiry
 * and trial windows against startDate. loadedFlags holds both the bits of the fields that were
 * read and the Initialized, Valid and Validated status bits, while errorFlags holds the problems
 * found.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace SysaVo.ChartFX.Lite.Base
{
	internal sealed class ChartLicense : License, ILicense
	{
		/// <summary>
		/// Passed to LicenseManager2.ParseLicense to resolve the payload.
		/// </summary>
		private Type licensedType;

		/// <summary>
		/// Raw license text, also returned by LicenseKey; when null, LoadLicense only marks the
		/// status bits.
		/// </summary>
		internal string licenseText;

		internal ChartLayoutFlags loadedFlags;

		/// <summary>
		/// Starts as Initialized, gains any bits given to the constructor, is cleared to 0 once a
		/// payload decodes, and becomes Date when the trial window fails.
		/// </summary>
		internal ChartLayoutFlags errorFlags;

		/// <summary>
		/// Set only when the payload has the Date bit; otherwise it keeps the DateTime default that
		/// IsWithinDates compares against.
		/// </summary>
		private DateTime startDate;

		internal int maxUsers;

		/// <summary>
		/// Defaults to 30, then is replaced by the payload value, by 0 when the Trial bit is
		/// absent, or by 60 when ParseLicense reports daysToTrialEx.
		/// </summary>
		internal int trialDays;

		/// <summary>
		/// Zero means the license never expires (see IsUsageExpired).
		/// </summary>
		internal int expiryDays;

		internal char productEdition;

		internal string effectiveKey;

		/// <summary>
		/// Defaults to both levels; a decoded payload without the Level bit sets it to 0, which
		/// makes ValidateLicense clear Valid.
		/// </summary>
		internal ItemKind licenseLevel;

		internal string primaryKey;

		internal string secondaryKey;

		internal string productName;

		internal string extraInfo;

		internal string registeredTo;

		public ChartLicense(Type type, string sLic, bool bFullCheck, ChartLayoutFlags licError)
			: this(type)
		{
			licenseText = sLic;
			// A zero licError leaves only the Initialized bit set by the chained constructor.
			if (licError != 0)
			{
				errorFlags |= licError;
			}
			LoadLicense(bFullCheck);
		}

		public ChartLicense(Type type)
		{
			licensedType = type;
			errorFlags = ChartLayoutFlags.Initialized;
			trialDays = 30;
			productEdition = 'T';
			licenseLevel = ItemKind.Primary | ItemKind.Secondary;
		}

		/// <summary>
		/// Skips header lines up to the first empty one, then loads everything after it as license
		/// text; a read failure leaves the text unchanged.
		/// </summary>
		public void ReadLicenseStream(Stream stream)
		{
			StreamReader streamReader = new StreamReader(stream);
			string line;
			bool succeeded = true;
			do
			{
				try
				{
					line = streamReader.ReadLine();
				}
				catch
				{
					succeeded = false;
					break;
				}
			}
			while (line.Length != 0);
			if (succeeded)
			{
				SetLicenseText(streamReader.ReadToEnd());
			}
			streamReader.Close();
		}

		public void SetLicenseText(string text)
		{
			licenseText = text;
			LoadLicense(false);
		}

		public override string LicenseKey
		{
			get
			{
				return licenseText;
			}
		}

		public override void Dispose()
		{
		}

		/// <summary>
		/// Fields are read in a fixed order and each only when its bit is set, so this order must
		/// match how the payload was written, or every later offset shifts.
		/// </summary>
		public void LoadLicense(bool fullCheck)
		{
			// Validated is set as an error before parsing, so every early return below leaves it
			// in errorFlags with Valid never set.
			loadedFlags |= ChartLayoutFlags.Initialized;
			errorFlags |= ChartLayoutFlags.Validated;
			if (licenseText != null)
			{
				string base64String;
				bool daysToTrialEx;
				ChartLayoutFlags errorCode = 0;
				if (LicenseManager2.ParseLicense(licensedType, licenseText, out base64String, out daysToTrialEx, ref errorCode) == null)
				{
					return;
				}
				byte[] buffer;
				try
				{
					buffer = Convert.FromBase64String(base64String);
				}
				catch
				{
					return;
				}
				MemoryStream stream = new MemoryStream(buffer, writable: false);
				BinaryReader binaryReader = new BinaryReader(stream);
				// The first Int32 is skipped; the second is OR'd in so the Initialized bit set
				// above survives.
				binaryReader.ReadInt32();
				loadedFlags |= (ChartLayoutFlags)binaryReader.ReadInt32();
				if ((loadedFlags & ChartLayoutFlags.Date) != 0)
				{
					// Stored as an OLE Automation date double.
					startDate = DateTime.FromOADate(binaryReader.ReadDouble());
				}
				if ((loadedFlags & ChartLayoutFlags.Users) != 0)
				{
					maxUsers = binaryReader.ReadInt32();
				}
				if ((loadedFlags & ChartLayoutFlags.Trial) != 0)
				{
					trialDays = binaryReader.ReadInt32();
				}
				else
				{
					trialDays = 0;
				}
				if ((loadedFlags & ChartLayoutFlags.Version) != 0)
				{
					binaryReader.ReadInt32();
				}
				if ((loadedFlags & ChartLayoutFlags.Product) != 0)
				{
					productName = binaryReader.ReadString();
				}
				if ((loadedFlags & ChartLayoutFlags.Company) != 0)
				{
					binaryReader.ReadString();
				}
				if ((loadedFlags & ChartLayoutFlags.Extra) != 0)
				{
					extraInfo = binaryReader.ReadString();
				}
				if ((loadedFlags & ChartLayoutFlags.Language) != 0)
				{
					binaryReader.ReadInt32();
				}
				if ((loadedFlags & ChartLayoutFlags.Edition) != 0)
				{
					string text = binaryReader.ReadString();
					// Only the first character of the edition string is kept.
					productEdition = text[0];
				}
				if ((loadedFlags & ChartLayoutFlags.Expiry) != 0)
				{
					expiryDays = binaryReader.ReadInt32();
				}
				else
				{
					expiryDays = 0;
				}
				if ((loadedFlags & ChartLayoutFlags.Reseller) != 0)
				{
					binaryReader.ReadString();
					binaryReader.ReadInt32();
				}
				if ((loadedFlags & ChartLayoutFlags.Serial) != 0)
				{
					binaryReader.ReadString();
				}
				if ((loadedFlags & ChartLayoutFlags.RegisteredTo) != 0)
				{
					registeredTo = binaryReader.ReadString();
				}
				if ((loadedFlags & ChartLayoutFlags.Domain) != 0)
				{
					binaryReader.ReadString();
				}
				if ((loadedFlags & ChartLayoutFlags.Machine) != 0)
				{
					binaryReader.ReadString();
				}
				if ((loadedFlags & ChartLayoutFlags.Level) != 0)
				{
					licenseLevel = (ItemKind)binaryReader.ReadInt32();
				}
				else
				{
					licenseLevel = 0;
				}
				if ((loadedFlags & ChartLayoutFlags.PrimaryKey) != 0)
				{
					primaryKey = binaryReader.ReadString();
				}
				if ((loadedFlags & ChartLayoutFlags.SecondaryKey) != 0)
				{
					secondaryKey = binaryReader.ReadString();
				}
				// Forces a 60-day trial and sets both Date and Trial, so ValidateLicense checks
				// the window even when the payload had no trial; startDate stays as decoded.
				if (daysToTrialEx)
				{
					trialDays = 60;
					loadedFlags |= ChartLayoutFlags.Date | ChartLayoutFlags.Trial;
				}
				errorFlags = 0;
				// Setting Validated here is what lets ValidateLicense run.
				loadedFlags |= ChartLayoutFlags.Valid | ChartLayoutFlags.Validated;
				binaryReader.Close();
				stream.Close();
				ValidateLicense();
			}
		}

		/// <summary>
		/// Runs only while Validated is set, and clears it first. The bit returns only if the trial
		/// check passes, so after a failure further calls return at once. Example: licenseLevel =
		/// Primary and expiryDays = 10 with startDate 20 days ago gives expired, so effectiveKey
		/// becomes secondaryKey and Valid is cleared.
		/// </summary>
		public void ValidateLicense()
		{
			if ((loadedFlags & ChartLayoutFlags.Validated) == 0)
			{
				return;
			}
			loadedFlags &= ~ChartLayoutFlags.Validated;
			bool isExpired = IsUsageExpired;
			if ((loadedFlags & ChartLayoutFlags.PrimaryKey) != 0)
			{
				effectiveKey = primaryKey;
			}
			if (isExpired)
			{
				// Once expired, the secondary key wins even if a primary key was loaded.
				effectiveKey = secondaryKey;
			}
			if (isExpired)
			{
				if ((licenseLevel & ItemKind.Secondary) == 0)
				{
					loadedFlags &= ~ChartLayoutFlags.Valid;
				}
			}
			else if ((licenseLevel & ItemKind.Primary) == 0)
			{
				loadedFlags &= ~ChartLayoutFlags.Valid;
			}
			// Both Date and Trial must be set; with trialDays 30 and startDate 31 days ago,
			// errorFlags becomes Date and Validated stays cleared.
			if ((loadedFlags & (ChartLayoutFlags.Date | ChartLayoutFlags.Trial)) == (ChartLayoutFlags.Date | ChartLayoutFlags.Trial) && !IsWithinDates(trialDays))
			{
				errorFlags = ChartLayoutFlags.Date;
			}
			else
			{
				loadedFlags |= ChartLayoutFlags.Validated;
				errorFlags = 0;
			}
		}

		/// <summary>
		/// The window is inclusive at both ends, from startDate to startDate plus days; any time
		/// before startDate counts as outside.
		/// </summary>
		public bool IsWithinDates(int days)
		{
			DateTime now = DateTime.Now;
			if (now >= startDate)
			{
				return now <= startDate.AddDays(days);
			}
			return false;
		}

		public bool IsUsageExpired
		{
			get
			{
				if (expiryDays == 0)
				{
					return false;
				}
				return !IsWithinDates(expiryDays);
			}
		}

		string ILicense.Extra => extraInfo;

		bool ILicense.Trial => trialDays != 0;

		/// <summary>
		/// Measured against the trial window, not against expiryDays.
		/// </summary>
		bool ILicense.Expired => !IsWithinDates(trialDays);
	}
}
