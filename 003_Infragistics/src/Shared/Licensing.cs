using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace Infragistics.Shared
{
	#region ProductType

	/// <summary>
	/// The kind of product a licence is sold with.
	/// </summary>
	public enum ProductType
	{
		/// <summary>The control suite.</summary>
		NetAdvantage
	}

	#endregion // ProductType

	#region UltraProductInfoBase

	/// <summary>
	/// A product that a component is licensed with, and where its registration is kept.
	/// </summary>
	public abstract class UltraProductInfoBase
	{
		/// <summary>The product's name.</summary>
		public abstract string ProductName { get; }

		/// <summary>The registry path, below SOFTWARE, of the product's registration.</summary>
		public abstract string RegistryPath { get; }

		/// <summary>The product code that a registration names.</summary>
		public abstract string ProductCode { get; }

		/// <summary>The product's identifier.</summary>
		public abstract Guid ProductGuid { get; }
	}

	#endregion // UltraProductInfoBase

	#region UltraProductInfo

	/// <summary>
	/// A product of a given version that a component is licensed with.
	/// </summary>
	public class UltraProductInfo : UltraProductInfoBase
	{
		private string productName;
		private string registryPath;
		private string productCode;
		private Guid productGuid;
		private bool isSuite;
		private ProductType productType;
		private byte majorVersion;
		private byte minorVersion;

		/// <summary>
		/// Creates the product info.
		/// </summary>
		public UltraProductInfo( string productName, string registryPath, string productCode, Guid productGuid,
			bool isSuite, ProductType productType, byte majorVersion, byte minorVersion )
		{
			this.productName	= productName;
			this.registryPath	= registryPath;
			this.productCode	= productCode;
			this.productGuid	= productGuid;
			this.isSuite		= isSuite;
			this.productType	= productType;
			this.majorVersion	= majorVersion;
			this.minorVersion	= minorVersion;
		}

		/// <summary>The product's name.</summary>
		public override string ProductName { get { return this.productName; } }

		/// <summary>The registry path of the product's registration, with its version.</summary>
		public override string RegistryPath { get { return this.registryPath + "\\" + this.majorVersion + "." + this.minorVersion; } }

		/// <summary>The product code.</summary>
		public override string ProductCode { get { return this.productCode; } }

		/// <summary>The product's identifier.</summary>
		public override Guid ProductGuid { get { return this.productGuid; } }
	}

	#endregion // UltraProductInfo

	#region UltraLicenseBaseAttribute

	/// <summary>
	/// Names a licensed component and the products it is licensed with.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public abstract class UltraLicenseBaseAttribute : Attribute
	{
		private string componentName;

		/// <summary>
		/// Creates the attribute for the named component.
		/// </summary>
		protected UltraLicenseBaseAttribute( string componentName )
		{
			this.componentName = componentName;
		}

		/// <summary>The licensed component's name.</summary>
		public string ComponentName { get { return this.componentName; } }

		/// <summary>The products that the component is licensed with.</summary>
		public abstract UltraProductInfoBase[] GetLicensedWithProducts();
	}

	#endregion // UltraLicenseBaseAttribute

	#region UltraLicense

	/// <summary>
	/// The licence of a licensed component.
	/// </summary>
	public class UltraLicense : License
	{
		/// <summary>The licence key; none is ever issued by this assembly.</summary>
		public override string LicenseKey { get { return null; } }

		/// <summary>Releases the licence.</summary>
		public override void Dispose()
		{
		}
	}

	#endregion // UltraLicense

	#region IUltraLicensedComponent

	/// <summary>
	/// A component that holds the licence it was validated with.
	/// </summary>
	public interface IUltraLicensedComponent
	{
		/// <summary>The component's licence, or null.</summary>
		UltraLicense License { get; }
	}

	#endregion // IUltraLicensedComponent

	#region UltraLicenseProvider

	/// <summary>
	/// Licence provider of the licensed components: it reads the type's <see cref="UltraLicenseBaseAttribute"/>
	/// and looks for a registration of any of its products.
	/// </summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Refuses: throws <see cref="FileNotFoundException"/>, or returns null when exceptions are not allowed.
		/// No product of the type is registered on this machine, and a registration is never validated by
		/// this assembly itself. A type without the attribute gives <see cref="LicenseException"/>, or null.
		/// </summary>
		public override License GetLicense( LicenseContext context, Type type, object instance, bool allowExceptions )
		{
			UltraLicenseBaseAttribute attribute = (UltraLicenseBaseAttribute)Attribute.GetCustomAttribute( type, typeof( UltraLicenseBaseAttribute ) );
			if ( attribute == null )
			{
				if ( !allowExceptions )
					return null;

				throw new LicenseException( type );
			}

			StringBuilder codes = new StringBuilder();
			int registered = 0;

			foreach ( UltraProductInfoBase product in attribute.GetLicensedWithProducts() )
			{
				codes.Append( codes.Length > 0 ? ", " : "" ).Append( product.ProductCode );

				using ( RegistryKey key = Registry.LocalMachine.OpenSubKey( "SOFTWARE\\" + product.RegistryPath ) )
				{
					if ( key != null && key.GetValue( product.ProductGuid.ToString( "B" ) ) != null )
						registered++;
				}
			}

			if ( !allowExceptions )
				return null;

			throw new FileNotFoundException( string.Format(
				"No licence for {0}: {1} of the products {2} registered, none validated.",
				attribute.ComponentName, registered, codes ) );
		}
	}

	#endregion // UltraLicenseProvider
}
