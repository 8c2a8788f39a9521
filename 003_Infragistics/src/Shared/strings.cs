using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Infragistics.Shared;

namespace Infragistics.Shared
{
	/// <summary>
	/// SR
	/// </summary>
	/// <remarks>
	/// This class is a wrapper for the ResourceManager. It is used to retrieve
	/// string resources from the resource dll.
	/// </remarks>
	internal sealed class SR
	{
		private static SR loader = null;

		private ResourceManager[] resources;

		private SR()
		{
			// The names are a semicolon-separated list, so more resource bases can be added to
			// this one string. Each non-empty entry gets its own ResourceManager, searched in list
			// order.
			string baseNames = "Infragistics.Win.Misc.strings";
			string[] names = baseNames.Split(new char[1] { ';' });

            int count = 0;

            // first get a count of non-empty strings
			foreach (string name in names)
			{
				// Empty entries, as from ";;" or a trailing ';', are not counted. This keeps the
				// array exactly as long as the number of managers created below.
				if (name != null && name.Length > 0)
					count++;
			}

            // create our array of resource names
			resources = new ResourceManager[count];
			// Every base name is looked up in the assembly that declares SR, not the calling
			// assembly.
			Assembly asm = this.GetType().Assembly;

            // create the resource managers from the resource names
			int i = 0;
			foreach (string name in names)
			{
				// This filter must stay identical to the counting loop above, or i would run past
				// the array or leave null slots.
				if (name != null && name.Length > 0)
					resources[i++] = new ResourceManager(name, asm);
			}
		}

		/// <summary>
		/// Creates the single loader on first use. The second null check inside the lock stops two
		/// threads that both saw null from each building an instance.
		/// </summary>
		private static SR GetLoader()
		{
			if (loader == null)
			{
				lock(typeof(SR))
				{
					if (loader == null)
						loader = new SR();
				}
			}

			return loader;
		}

		/// <summary>
		/// Returns the formatted UI string from the string table.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <returns>The string.</returns>
		public static string GetString(string name)
		{
			// A null culture lets ResourceManager use the current UI culture.
			return GetString(null, name);
		}

		/// <summary>
		/// Returns the formatted UI string from the string table.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <param name="args">The arguments for the format string.</param>
		/// <returns>The string.</returns>
		public static string GetString(string name, params object[] args)
		{
			return GetString(null, name, args);
		}

		/// <summary>
		/// Returns the formatted UI string from the string table.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <param name="culture">The culture to format for.</param>
		/// <returns>The string.</returns>
		public static string GetString(CultureInfo culture, string name)
		{
			return GetString(culture, name, null);
		}

		/// <summary>
		/// Returns the formatted UI string from the string table.
		/// </summary>
		/// <param name="culture">The culture to format for.</param>
		/// <param name="name">The name of the resource to get.</param>
		/// <param name="args">The arguments for the format string.</param>
		/// <returns>The string.</returns>
		public static string GetString(CultureInfo culture, string name, params object[] args)
		{
			return GetStringHelper(true, culture, name, args);
		}

		/// <summary>
		/// Lookup order: a customized string (only when allowed), then the resource managers, then
		/// string.Empty. The result is therefore never null once past the loader check.
		/// </summary>
		private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
		{
			string result = null;

			// Uncustomized lookups skip the customizer, so designer attributes and keys compared
			// across UI languages always see the resource text.
			if (allowCustomizedStrings)
				result = global::ResourceCustomizerLocator.Customizer.GetCustomizedString(name);

			if (result == null)
			{
				SR sr = GetLoader();

				if (sr == null)
					return string.Empty;

				result = sr.GetString(name, culture);

				if (result == null)
					result = string.Empty;
			}

			// Formatting only runs when there are arguments and the text is longer than 2
			// characters. The shortest placeholder, "{0}", is 3 characters, so shorter text cannot
			// take an argument.
			if (args != null && args.Length > 0 && result.Length > 2)
			{
				// A malformed format string or too few arguments throws FormatException. In that
				// case the raw resource text is returned unchanged instead.
				try		// if formatting fails, return unformatted resource string
				{
					// A null provider makes string.Format use the current culture for numbers and
					// dates.
					result = string.Format((IFormatProvider)null, result, args); 
				}
				catch{}
			}

			return result;
		}

		/// <summary>
		/// The first manager whose lookup is not null wins, so earlier base names shadow later ones
		/// for the same key. Returns null when no manager has the key.
		/// </summary>
		private string GetString(string name, CultureInfo culture)
		{
			foreach (ResourceManager resource in resources)
			{
				string r = resource.GetString(name, culture);

				if (r != null)
					return r;
			}

			return null;
		}

		/// <summary>
		/// Returns the unlocalized, unformatted, uncustomized UI string from the string table.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <returns>A string value.</returns>
		/// <remarks>This functionality is reserved for internal use or for use by editor code.
		/// It allows the caller to retrieve the localization/customization independent value for
		/// the sting using the key. This insures that the filter defintion is consistent and will
		/// apply to the ads, rows and columns regardless of the language the UI is running in.</remarks>
		public static string GetUncustomizedString(string name)
		{
			return GetUncustomizedString(null, name);
		}

		/// <summary>
		/// Returns the unlocalized, unformatted, uncustomized UI string from the string table.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <param name="args">The arguments for the format string.</param>
		/// <returns>A string value.</returns>
		/// <remarks>This functionality is reserved for internal use or for use by editor code.
		/// It allows the caller to retrieve the localization/customization independent value for
		/// the sting using the key. This insures that the filter defintion is consistent and will
		/// apply to the ads, rows and columns regardless of the language the UI is running in.</remarks>
		public static string GetUncustomizedString(string name, params object[] args)
		{
			return GetUncustomizedString(null, name, args);
		}

		/// <summary>
		/// Returns the unlocalized, unformatted, uncustomized UI string from the string table.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <param name="culture">The culture to format for.</param>
		/// <returns>A string value.</returns>
		/// <remarks>This functionality is reserved for internal use or for use by editor code.
		/// It allows the caller to retrieve the localization/customization independent value for
		/// the sting using the key. This insures that the filter defintion is consistent and will
		/// apply to the ads, rows and columns regardless of the language the UI is running in.</remarks>
		public static string GetUncustomizedString(CultureInfo culture, string name)
		{
			return GetUncustomizedString(culture, name, null);
		}

		/// <summary>
		/// Returns the unlocalized, unformatted, uncustomized UI string from the string table.
		/// </summary>
		/// <param name="culture">The culture to format for.</param>
		/// <param name="name">The name of the resource to get.</param>
		/// <param name="args">The arguments for the format string.</param>
		/// <returns>A string value.</returns>
		/// <remarks>This functionality is reserved for internal use or for use by editor code.
		/// It allows the caller to retrieve the localization/customization independent value for
		/// the sting using the key. This insures that the filter defintion is consistent and will
		/// apply to the ads, rows and columns regardless of the language the UI is running in.</remarks>
		public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
		{
			// The same path as GetString, but the customizer is bypassed. Culture and formatting
			// still apply.
			return GetStringHelper(false, culture, name, args);
		}

		/// <summary>
		/// Returns an object from the string table.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <returns>The object.</returns>
		public static object GetObject(string name)
		{
			return GetObject(null, name);
		}

		/// <summary>
		/// Returns an object from the string table.
		/// </summary>
		/// <param name="culture">The culture.</param>
		/// <param name="name">The name of the resource to get.</param>
		/// <returns>The object.</returns>
		public static object GetObject(CultureInfo culture, string name)
		{
			// Objects are never customized, and unlike GetString a missing key returns null, not
			// an empty string.
			SR sr = GetLoader();
			if (sr == null)
				return null;

			return sr.GetObject(name, culture);
		}

		/// <summary>
		/// Same first-match order over the managers as the string lookup.
		/// </summary>
		private object GetObject(string name, CultureInfo culture)
		{
			foreach (ResourceManager resource in resources)
			{
				object r = resource.GetObject(name, culture);

				if (r != null)
					return r;
			}

			return null;
		}
	}

	/// <summary>
	/// Custom localized 'category' attribute.
	/// </summary>
	/// <remarks>
	/// Used to localize category string for properties.
	/// </remarks>
	[AttributeUsage(AttributeTargets.All, AllowMultiple=false, Inherited=true)]
	internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
    {
		/// <summary>
		/// Initializes a new <see cref="LocalizedCategoryAttribute"/>.
		/// </summary>
		/// <param name="category">This is the category the given attribute will be provided under. Also this 
		/// is the resource string, which will be retrieved from the resource associated with the given object.</param>
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}

		/// <summary>
		/// Called to get the localized category string.
		/// </summary>
		/// <param name="value">Category</param>
		/// <returns>Localized Category</returns>
		protected override string GetLocalizedString(string value)
		{
			// CategoryAttribute caches the result of this override. The key passed to the
			// constructor is therefore looked up once, and an unknown key yields an empty
			// category.
			return SR.GetUncustomizedString((CultureInfo)null, value);
		}
    }

	/// <summary>
	/// Custom localized 'description' attribute.
	/// </summary>	
	/// <remarks>
	/// Used to localize category string for properties.
	/// </remarks>
	[AttributeUsage(AttributeTargets.All, AllowMultiple=false, Inherited=true)]
	internal sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
		/// <summary>
		/// Guards a one-time swap of the stored key for its localized text. After the swap,
		/// DescriptionValue holds text, not a key, so it must not be looked up again.
		/// </summary>
		private bool loaded = false;
		
		/// <summary>
		/// Initializes a new <see cref="LocalizedDescriptionAttribute"/>.
		/// </summary>
		/// <param name="description">This is the category the given attribute will be provided under. Also this 
		/// is the resource string, which will be retrieved from the resource associated with the given object.</param>
		public LocalizedDescriptionAttribute(string description) : base(description)
		{
		}

		/// <summary>
		/// Gets the description stored in this attribute.
		/// </summary>
		/// <returns>The description stored in this attribute.</returns>
		public override string Description
		{
			get 
			{
				if (!this.loaded)
				{					
					// Set before the lookup, so a second read never retries, even if the lookup
					// returned an empty string.
					this.loaded = true;
					// Overwrites the key in place. From here on, base.Description returns the
					// localized text.
					DescriptionValue = SR.GetUncustomizedString((CultureInfo)null, base.Description);
				}

				return base.Description;
			}
		}
    }

	/// <summary>
	/// Custom localized 'UltraPropertyPageAttribute' attribute.
	/// </summary>
	/// <remarks>
	/// Used to localize the TabCaption string for UltraPropertyPages.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
    {
		/// <summary>
		/// Constructor which accepts a tab caption and a type representing the UltraControl type the UltraPropertyPage edits.
		/// </summary>
		/// <param name="tabCaption">The caption which will appear on a tab for an UltraPropertyPage in Infragistics' PropertyPageManager.</param>
		/// <param name="ultraPropControlType">The type of UltraPropertyPageControlBase, which is designed to edit an UltraControl.</param>
		public LocalizedUltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType) : base(tabCaption, ultraPropControlType)
		{
		}

		/// <summary>
		/// Constructor which accepts a tab caption and the AssemblyQualifiedName of a type representing the UltraControl type the UltraPropertyPage edits.
		/// </summary>
		/// <param name="tabCaption">The caption which will appear on a tab for an UltraPropertyPage in Infragistics' PropertyPageManager.</param>
		/// <param name="ultraPropControlType">The AssemblyQualifiedName of the type of UltraPropertyPageControlBase, which is designed to edit an UltraControl.</param>
		public LocalizedUltraPropertyPageAttribute(string tabCaption, string ultraPropControlType) : base(tabCaption, ultraPropControlType)
		{
		}

		/// <summary>
		/// Called to get the <see cref="UltraPropertyPageAttribute.TabCaption"/>.
		/// </summary>
		public override string TabCaption
		{
			get
			{
				// Nothing is cached here, so every read looks the caption up again. Because the
				// lookup is uncustomized, the caption comes only from the resources.
				return SR.GetUncustomizedString((CultureInfo)null, base.TabCaption);
			}
		}
    }

	/// <summary>
	/// The LicenseProvider specifies a derived
	/// <see cref="UltraLicenseProviderBase"/> for Infragistics Windows Forms
	/// components.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class UltraLicenseAttribute : UltraLicenseBaseAttribute
	{
		/// <summary>
		/// Shared by every instance. GetLicensedWithProducts hands out this same array, not a copy.
		/// </summary>
		static readonly UltraProductInfoBase[] products;

		static UltraLicenseAttribute()
		{
			// Only Major and Minor are used below. Both are cast to byte, so values above 255
			// would wrap.
			Version version = new Version("8.1.20081.2046");
			byte major = (byte)version.Major;
			byte minor = (byte)version.Minor;
			// Two-digit suffix derived from the version, for example 8.1 gives 8*3 + 1 - 19 = 6,
			// which formats as "06". The "91", "92", "93" and "95" codes below are this prefix
			// plus the suffix. The fixed "5204", "5304" and "5404" entries do not depend on the
			// version. A result below 0 or above 99 would not stay two characters.
			string productCode = (major * 3 + minor - 19).ToString("00");

			// The entries come in pairs that differ only in registry path and GUID. Each product
			// has a fixed-code entry kept for backwards compatibility next to its version-derived
			// entry, and both of these share the path and GUID.
			products = new UltraProductInfoBase[]
			{
				new UltraProductInfo("NetAdvantage Enterprise", @"Infragistics\NetAdvantage\CLR2x", "5204", 
					new System.Guid(0xB61E6CFB, 0xCDE6, 0x4E42, 0x91, 0x64, 0x0F, 0xBC, 0xBA, 0xA8, 0xA7, 0xA9), 
					true, ProductType.NetAdvantage, major, minor),														//backwards compatability
				new UltraProductInfo("NetAdvantage Enterprise", @"Infragistics\NetAdvantage\CLR3x", "5204", 
					new System.Guid(0x0D4F3CEC, 0x1B84, 0x4990, 0x99, 0x0B, 0x8A, 0x4B, 0x81, 0x59, 0xA8, 0xB5),	
					true, ProductType.NetAdvantage, major, minor),														//backwards compatability
				new UltraProductInfo("NetAdvantage Enterprise", @"Infragistics\NetAdvantage\CLR2x", "91" + productCode, 
					new System.Guid(0xB61E6CFB, 0xCDE6, 0x4E42, 0x91, 0x64, 0x0F, 0xBC, 0xBA, 0xA8, 0xA7, 0xA9), true, ProductType.NetAdvantage, major, minor),
				new UltraProductInfo("NetAdvantage Enterprise", @"Infragistics\NetAdvantage\CLR3x", "91" + productCode, 
					new System.Guid(0x0D4F3CEC, 0x1B84, 0x4990, 0x99, 0x0B, 0x8A, 0x4B, 0x81, 0x59, 0xA8, 0xB5), true, ProductType.NetAdvantage, major, minor),
			
				new UltraProductInfo("NetAdvantage .Net Platform", @"Infragistics\NetAdvantage\Net\CLR2x", "5304", 
					new System.Guid(0xFCF31B8B, 0xA325, 0x4C88, 0x9D, 0x25, 0x88, 0x96, 0x97, 0xB7, 0x90, 0x2C), true, ProductType.NetAdvantage, major, minor),	//backwards compatability
				new UltraProductInfo("NetAdvantage .Net Platform", @"Infragistics\NetAdvantage\Net\CLR3x", "5304", 
					new System.Guid(0x5DEBFEDC, 0x01EA, 0x40c5, 0x8E, 0x82, 0x1B, 0xC4, 0x73, 0x24, 0x8E, 0x95), true, ProductType.NetAdvantage, major, minor),	//backwards compatability
	
				new UltraProductInfo("NetAdvantage .Net Platform", @"Infragistics\NetAdvantage\Net\CLR2x", "92" + productCode, 
					new System.Guid(0xFCF31B8B, 0xA325, 0x4C88, 0x9D, 0x25, 0x88, 0x96, 0x97, 0xB7, 0x90, 0x2C), true, ProductType.NetAdvantage, major, minor),
				new UltraProductInfo("NetAdvantage .Net Platform", @"Infragistics\NetAdvantage\Net\CLR3x", "92" + productCode, 
					new System.Guid(0x5DEBFEDC, 0x01EA, 0x40c5, 0x8E, 0x82, 0x1B, 0xC4, 0x73, 0x24, 0x8E, 0x95), true, ProductType.NetAdvantage, major, minor),
	
				new UltraProductInfo("NetAdvantage for .Net (Full)", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "5404", 
					new System.Guid(0x65FF9BF3, 0xD092, 0x44AE, 0x8D, 0xF9, 0x75, 0x38, 0x18, 0x69, 0x26, 0xDD), true, ProductType.NetAdvantage, major, minor),	//backwards compatability
				new UltraProductInfo("NetAdvantage for .Net (Full)", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "5404", 
					new System.Guid(0x99BEC9DA, 0xFA15, 0x4a26, 0x80, 0x95, 0xEC, 0x3C, 0xF1, 0xDE, 0xFA, 0x2A), true, ProductType.NetAdvantage, major, minor),	//backwards compatability
			
				new UltraProductInfo("NetAdvantage for .Net (Full)", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "93" + productCode, 
					new System.Guid(0x65FF9BF3, 0xD092, 0x44AE, 0x8D, 0xF9, 0x75, 0x38, 0x18, 0x69, 0x26, 0xDD), true, ProductType.NetAdvantage, major, minor),
				new UltraProductInfo("NetAdvantage for .Net (Full)", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "93" + productCode, 
					new System.Guid(0x99BEC9DA, 0xFA15, 0x4a26, 0x80, 0x95, 0xEC, 0x3C, 0xF1, 0xDE, 0xFA, 0x2A), true, ProductType.NetAdvantage, major, minor),

				new UltraProductInfo("NetAdvantage For Win Forms", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x", "95" + productCode, 
					new System.Guid(0xEC1C0DCF, 0x1A52, 0x4AE9, 0x9C, 0xDC, 0xCB, 0x3A, 0x95, 0x01, 0xAF, 0xDD), true, ProductType.NetAdvantage, major, minor),
				new UltraProductInfo("NetAdvantage For Win Forms", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x", "95" + productCode, 
					new System.Guid(0x1F5E9CDC, 0x67B7, 0x456c, 0xAF, 0x35, 0x9D, 0x79, 0xD4, 0x98, 0xBA, 0x0A), true, ProductType.NetAdvantage, major, minor)
			};
		}

		/// <summary>
		/// Internal, so the attribute can only be applied inside this assembly.
		/// </summary>
		internal UltraLicenseAttribute( string componentName ) : base(componentName)
		{
		}

		public override UltraProductInfoBase[] GetLicensedWithProducts()
		{
			return products;
		}
	}
}
