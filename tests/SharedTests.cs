/*
 * Exercises shared support code in three groups: string-table lookups with and without a
 * customized override, the license provider's refusal of licensed types, and drop-down type
 * editors. The editor tests pass EditValue an EditorService whose DropDownControl runs a callback
 * supplied by the test. Each callback plays the user against the shown list before EditValue
 * returns its result. The string customizer is static state reached through
 * ResourceCustomizerLocator, so each test that overrides a string removes the override in a
 * finally block.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;
using Infragistics.Win.Design;
using Xunit;

public class SharedTests
{
	#region Strings

	[Fact]
	public void StringTableTextsAndCustomization()
	{
		Assert.Equal( "The maximum value that can be set to the control.", SR.GetString( "LD_TrackBar_P_MaxValue" ) );
		// A key that is not in the table yields an empty string rather than an exception.
		Assert.Equal( string.Empty, SR.GetString( "No_Such_Key" ) );

		// The override carries format placeholders, so GetString with arguments fills them: {0}
		// takes 3 and {1} takes 10.
		ResourceCustomizerLocator.Customizer.SetCustomizedString( "LD_TrackBar_P_Value", "Value {0} of {1}" );
		try
		{
			Assert.Equal( "Value 3 of 10", SR.GetString( "LD_TrackBar_P_Value", 3, 10 ) );
			// GetUncustomizedString skips the override and reads the table's own text.
			Assert.Equal( "The value represented by the track bar.", SR.GetUncustomizedString( "LD_TrackBar_P_Value" ) );
		}
		finally
		{
			// Passing null removes the override, which restores the table text that the final
			// assertion checks.
			ResourceCustomizerLocator.Customizer.SetCustomizedString( "LD_TrackBar_P_Value", null );
		}
		Assert.Equal( "The value represented by the track bar.", SR.GetString( "LD_TrackBar_P_Value" ) );
	}

	[Fact]
	public void MalformedFormatReturnsTheUnformattedText()
	{
		// {1} with only one argument is an invalid format index; the lookup returns the raw
		// customized text instead of throwing.
		ResourceCustomizerLocator.Customizer.SetCustomizedString( "LD_TrackBar_P_Value", "Value {1}" );
		try
		{
			Assert.Equal( "Value {1}", SR.GetString( "LD_TrackBar_P_Value", 3 ) );
		}
		finally
		{
			ResourceCustomizerLocator.Customizer.SetCustomizedString( "LD_TrackBar_P_Value", null );
		}
	}

	#endregion // Strings

	#region Licensing

	/// <summary>
	/// This type carries the license attribute, so the provider looks for licensed products and
	/// then fails with FileNotFoundException.
	/// </summary>
	[LicenseProvider( typeof( UltraLicenseProvider ) )]
	[UltraLicense( "LicensedThing" )]
	private class LicensedThing
	{
	}

	[Fact]
	public void ProviderReadsTheProductsAndRefuses()
	{
		// Validate with an instance surfaces the provider's FileNotFoundException, whose message
		// holds the type name and the fixed list of numbers asserted next.
		FileNotFoundException e = Assert.Throws<FileNotFoundException>( () => LicenseManager.Validate( typeof( LicensedThing ), new LicensedThing() ) );

		Assert.Contains( "LicensedThing", e.Message );
		Assert.Contains( "5204, 5204, 9106, 9106, 5304, 5304, 9206, 9206, 5404, 5404, 9306, 9306, 9506, 9506", e.Message );
		Assert.False( LicenseManager.IsValid( typeof( LicensedThing ) ) );
	}

	/// <summary>
	/// This type has the provider but no UltraLicense attribute, and the provider refuses it with a
	/// LicenseException for that type.
	/// </summary>
	[LicenseProvider( typeof( UltraLicenseProvider ) )]
	private class UnattributedThing
	{
	}

	[Fact]
	public void TypeWithoutUltraLicenseIsRefusedWithOrWithoutAnInstance()
	{
		LicenseException e = Assert.Throws<LicenseException>( () => LicenseManager.Validate( typeof( UnattributedThing ) ) );

		Assert.Equal( typeof( UnattributedThing ), e.LicensedType );
		// Passing an instance does not change the outcome for this type, and IsValid reports
		// false.
		Assert.Throws<LicenseException>( () => LicenseManager.Validate( typeof( UnattributedThing ), new UnattributedThing() ) );
		Assert.False( LicenseManager.IsValid( typeof( UnattributedThing ) ) );
	}

	#endregion // Licensing

	#region Type editors

	/// <summary>
	/// Serves as service provider, editor service and type-descriptor context at once, and
	/// GetService returns itself only for IWindowsFormsEditorService. DropDownControl forwards to
	/// OnDropDown, which must be set before EditValue runs; CloseDropDown records that the editor
	/// closed the drop-down.
	/// </summary>
	private class EditorService : IWindowsFormsEditorService, IServiceProvider, ITypeDescriptorContext
	{
		internal Action<Control> OnDropDown;
		internal bool Closed;

		public object GetService( Type serviceType ) { return serviceType == typeof( IWindowsFormsEditorService ) ? this : null; }
		public void DropDownControl( Control control ) { this.OnDropDown( control ); }
		public void CloseDropDown() { this.Closed = true; }
		public DialogResult ShowDialog( Form dialog ) { return DialogResult.None; }
		public IContainer Container { get { return null; } }
		public object Instance { get { return this; } }
		public PropertyDescriptor PropertyDescriptor { get { return null; } }
		public bool OnComponentChanging() { return true; }
		public void OnComponentChanged() { }
	}

	/// <summary>
	/// Calls a protected Control handler by reflection, picking the overload by the runtime type of
	/// e, so mouse and click events can be raised without real input.
	/// </summary>
	private static void Invoke( Control control, string method, EventArgs e )
	{
		typeof( Control ).GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { e.GetType() }, null )
			.Invoke( control, new object[] { e } );
	}

	[Fact]
	public void DataTypeEditorSelectsTheClickedType()
	{
		EditorService service = new EditorService();
		// Runs while the drop-down is open: it checks that the list holds 18 types with the
		// current value selected, then selects int and raises mouse-up and click on that item.
		service.OnDropDown = delegate( Control control )
		{
			ListBox list = (ListBox)control;
			Assert.Equal( 18, list.Items.Count );
			Assert.Same( typeof( double ), list.SelectedItem );

			// The list is hosted on a shown form so GetItemRectangle returns real coordinates. It
			// is removed before the form is disposed, because disposing a form also disposes its
			// child controls.
			using ( Form form = new Form() )
			{
				form.Controls.Add( list );
				form.Show();
				int index = list.Items.IndexOf( typeof( int ) );
				System.Drawing.Rectangle item = list.GetItemRectangle( index );
				list.SelectedIndex = index;
				// The mouse-up lands 2 pixels inside the item's rectangle, and the click follows
				// it.
				Invoke( list, "OnMouseUp", new MouseEventArgs( MouseButtons.Left, 1, item.X + 2, item.Y + 2, 0 ) );
				Invoke( list, "OnClick", EventArgs.Empty );
				form.Controls.Remove( list );
			}
		};

		// The clicked type is returned, and the editor closes the drop-down.
		Assert.Same( typeof( int ), new DataTypeUITypeEditor().EditValue( service, service, typeof( double ) ) );
		Assert.True( service.Closed );
	}

	[Fact]
	public void DataTypeEditorKeepsTheValueWithoutAClick()
	{
		EditorService service = new EditorService();
		// Selecting an item without a click does not commit it, so the original double comes back.
		service.OnDropDown = delegate( Control control ) { ( (ListBox)control ).SelectedItem = typeof( int ); };

		Assert.Same( typeof( double ), new DataTypeUITypeEditor().EditValue( service, service, typeof( double ) ) );
	}

	/// <summary>
	/// Default equals A | B, so it overlaps two single flags.
	/// </summary>
	[Flags]
	public enum DefaultableFlags { None = 0, A = 1, B = 2, C = 4, Default = 3 }

	[Flags]
	public enum PlainFlags { None = 0, X = 1, Y = 2, Z = 4 }

	/// <summary>
	/// Runs a flags editor from the given value, lets user check or uncheck items in the
	/// drop-down's CheckedListBox, and returns what EditValue gives back.
	/// </summary>
	private static object Edit( FlagsEnumUITypeEditor editor, object value, Action<CheckedListBox> user )
	{
		EditorService service = new EditorService();
		service.OnDropDown = delegate( Control control ) { user( (CheckedListBox)control ); };
		return editor.EditValue( service, service, value );
	}

	private static void Check( CheckedListBox list, object item, bool check )
	{
		list.SetItemChecked( list.Items.IndexOf( item ), check );
	}

	[Fact]
	public void DefaultableFlagsEditorTreatsDefaultAsOneItem()
	{
		DefaultableFlagsEnumerationUITypeEditor editor = new DefaultableFlagsEnumerationUITypeEditor();

		Assert.Equal( DefaultableFlags.Default, Edit( editor, DefaultableFlags.Default, delegate( CheckedListBox list )
		{
			// Starting from Default, the Default item is checked and C is not.
			Assert.True( list.GetItemChecked( list.Items.IndexOf( DefaultableFlags.Default ) ) );
			Assert.False( list.GetItemChecked( list.Items.IndexOf( DefaultableFlags.C ) ) );
		} ) );

		// Checking A and C from None yields A | C (5), and the None item stays unchecked.
		Assert.Equal( DefaultableFlags.A | DefaultableFlags.C, Edit( editor, DefaultableFlags.None, delegate( CheckedListBox list )
		{
			Check( list, DefaultableFlags.A, true );
			Check( list, DefaultableFlags.C, true );
			Assert.False( list.GetItemChecked( list.Items.IndexOf( DefaultableFlags.None ) ) );
		} ) );

		// Checking the Default item alone yields Default.
		Assert.Equal( DefaultableFlags.Default, Edit( editor, DefaultableFlags.None, delegate( CheckedListBox list )
		{
			Check( list, DefaultableFlags.Default, true );
		} ) );

		// Starts from Default | C (7). Unchecking A unchecks the Default item because A | B is no
		// longer whole; unchecking B then leaves only C (4).
		Assert.Equal( DefaultableFlags.C, Edit( editor, DefaultableFlags.Default | DefaultableFlags.C, delegate( CheckedListBox list )
		{
			Check( list, DefaultableFlags.A, false );
			Assert.False( list.GetItemChecked( list.Items.IndexOf( DefaultableFlags.Default ) ) );
			Check( list, DefaultableFlags.B, false );
		} ) );
	}

	[Fact]
	public void EnumWithoutDefaultEditsAsWithTheBaseEditor()
	{
		// With no Default member, the defaultable editor acts like the base editor: from X | Z,
		// checking Y and unchecking X gives Y | Z in both.
		Action<CheckedListBox> user = delegate( CheckedListBox list )
		{
			Check( list, PlainFlags.Y, true );
			Check( list, PlainFlags.X, false );
		};

		Assert.Equal( PlainFlags.Y | PlainFlags.Z, Edit( new FlagsEnumUITypeEditor(), PlainFlags.X | PlainFlags.Z, user ) );
		Assert.Equal( PlainFlags.Y | PlainFlags.Z, Edit( new DefaultableFlagsEnumerationUITypeEditor(), PlainFlags.X | PlainFlags.Z, user ) );
		// Checking None from X clears the value to None.
		Assert.Equal( PlainFlags.None, Edit( new DefaultableFlagsEnumerationUITypeEditor(), PlainFlags.X, delegate( CheckedListBox list )
		{
			Check( list, PlainFlags.None, true );
		} ) );
	}

	#endregion // Type editors
}
