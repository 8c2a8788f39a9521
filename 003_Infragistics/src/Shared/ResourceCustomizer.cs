using System.Collections.Generic;

namespace Infragistics.Shared
{
	/// <summary>
	/// Holds the strings that an application customized; <see cref="SR"/> prefers them to the string table.
	/// </summary>
	public class ResourceCustomizer
	{
		private Dictionary<string, string> customizedStrings = new Dictionary<string, string>();

		/// <summary>
		/// Replaces the text of the named string; a null text removes the customization.
		/// </summary>
		public void SetCustomizedString( string name, string text )
		{
			if ( text == null )
				this.customizedStrings.Remove( name );
			else
				this.customizedStrings[name] = text;
		}

		/// <summary>
		/// Returns the customized text of the named string, or null when it was not customized.
		/// </summary>
		public string GetCustomizedString( string name )
		{
			string text;
			return this.customizedStrings.TryGetValue( name, out text ) ? text : null;
		}
	}
}

/// <summary>
/// Gives the <see cref="Infragistics.Shared.ResourceCustomizer"/> of this assembly.
/// </summary>
public static class ResourceCustomizerLocator
{
	private static readonly Infragistics.Shared.ResourceCustomizer customizer = new Infragistics.Shared.ResourceCustomizer();

	/// <summary>The assembly's resource customizer.</summary>
	public static Infragistics.Shared.ResourceCustomizer Customizer
	{
		get { return customizer; }
	}
}
