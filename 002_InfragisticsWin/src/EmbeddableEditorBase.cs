using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	#region IEditorDataFilter

	/// <summary>
	/// Converts values passing between an editor and its owner.
	/// </summary>
	public interface IEditorDataFilter
	{
		/// <summary>
		/// Returns the converted value; with args.Handled left false the value passes unchanged.
		/// </summary>
		object Convert( EditorDataFilterConvertArgs args );
	}

	public class EditorDataFilterConvertArgs
	{
		public readonly ConversionDirection Direction;
		public readonly object Value;
		public bool Handled;

		public EditorDataFilterConvertArgs( ConversionDirection direction, object value )
		{
			this.Direction = direction;
			this.Value = value;
		}
	}

	#endregion // IEditorDataFilter

	#region IProvidesEmbeddableEditor

	public interface IProvidesEmbeddableEditor
	{
		EmbeddableEditorBase Editor { get; }
	}

	#endregion // IProvidesEmbeddableEditor

	#region EditorUtilities

	public static class EditorUtilities
	{
		public static bool IsNullOrDBNull( object value )
		{
			return null == value || value is DBNull;
		}

		/// <summary>
		/// Equal values, or both null or DBNull.
		/// </summary>
		public static bool AreValuesEqual( object x, object y )
		{
			if ( IsNullOrDBNull( x ) || IsNullOrDBNull( y ) )
				return IsNullOrDBNull( x ) && IsNullOrDBNull( y );

			return x.Equals( y );
		}
	}

	#endregion // EditorUtilities

	#region EmbeddableEditorOwnerBase

	/// <summary>
	/// The host side of an editor: the control it lives in and the keys it passes on.
	/// </summary>
	public abstract class EmbeddableEditorOwnerBase
	{
		public event KeyEventHandler KeyDown;

		public abstract Control GetControl( object ownerContext );

		/// <summary>
		/// Passes a key down of the host to its editors.
		/// </summary>
		public void RaiseKeyDown( KeyEventArgs e )
		{
			if ( null != this.KeyDown )
				this.KeyDown( this, e );
		}
	}

	#endregion // EmbeddableEditorOwnerBase

	#region EmbeddableUIElementBase

	/// <summary>
	/// The element an editor draws into for one owner and context.
	/// </summary>
	public abstract class EmbeddableUIElementBase : UIElement
	{
		private EmbeddableEditorBase editor;
		private EmbeddableEditorOwnerBase owner;
		private object ownerContext;

		protected EmbeddableUIElementBase( UIElement parent, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext ) : base( parent )
		{
			this.owner = owner;
			this.editor = editor;
			this.ownerContext = ownerContext;
		}

		public EmbeddableEditorBase Editor { get { return this.editor; } }

		public EmbeddableEditorOwnerBase Owner { get { return this.owner; } }

		public object OwnerContext { get { return this.ownerContext; } }

		/// <summary>
		/// Ends the edit mode of the editor on this element.
		/// </summary>
		protected override void OnDispose( )
		{
			if ( this.editor.ElementBeingEdited == this )
				this.editor.ExitEditMode( );
		}
	}

	#endregion // EmbeddableUIElementBase

	#region EmbeddableEditorBase

	/// <summary>
	/// An editor that draws and edits a value inside elements of its owners.
	/// </summary>
	public abstract class EmbeddableEditorBase : SubObjectBase
	{
		private EmbeddableEditorOwnerBase defaultOwner;
		private IEditorDataFilter dataFilter;
		private EmbeddableUIElementBase elementBeingEdited;
		private object value;

		protected EmbeddableEditorBase( EmbeddableEditorOwnerBase defaultOwner )
		{
			this.defaultOwner = defaultOwner;
			if ( null != defaultOwner )
				defaultOwner.KeyDown += this.OnOwnerKeyDown;
		}

		public event EventHandler ValueChanged;

		public EmbeddableEditorOwnerBase DefaultOwner { get { return this.defaultOwner; } }

		public IEditorDataFilter DataFilter
		{
			get { return this.dataFilter; }
			set { this.dataFilter = value; }
		}

		/// <summary>
		/// The edited value; a different one raises ValueChanged.
		/// </summary>
		public virtual object Value
		{
			get { return this.value; }
			set
			{
				if ( !EditorUtilities.AreValuesEqual( this.value, value ) )
				{
					this.value = value;
					this.OnValueChanged( EventArgs.Empty );
				}
			}
		}

		protected virtual void OnValueChanged( EventArgs e )
		{
			if ( null != this.ValueChanged )
				this.ValueChanged( this, e );
		}

		/// <summary>
		/// The value converted by the DataFilter, or the value itself without one.
		/// </summary>
		public object GetDataFilteredDestinationValue( object value, ConversionDirection direction, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( null == this.dataFilter )
				return value;

			EditorDataFilterConvertArgs args = new EditorDataFilterConvertArgs( direction, value );
			object result = this.dataFilter.Convert( args );
			return args.Handled ? result : value;
		}

		#region Edit mode

		public EmbeddableUIElementBase ElementBeingEdited { get { return this.elementBeingEdited; } }

		public bool IsInEditMode { get { return null != this.elementBeingEdited; } }

		public virtual void EnterEditMode( EmbeddableUIElementBase element )
		{
			this.elementBeingEdited = element;
		}

		public virtual void ExitEditMode( )
		{
			this.elementBeingEdited = null;
		}

		#endregion // Edit mode

		/// <summary>
		/// Returns the element that shows the value for owner and ownerContext below parent,
		/// reusing previousElement where it fits.
		/// </summary>
		public abstract EmbeddableUIElementBase GetEmbeddableElement( UIElement parent, EmbeddableEditorOwnerBase owner, object ownerContext, bool showButtons, bool reserveButtonSpace, bool drawBorders, bool active, EmbeddableUIElementBase previousElement );

		/// <summary>
		/// A copy of the editor with its settings, for the given owner.
		/// </summary>
		public abstract EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner );

		public abstract AccessibleObject CreateAccessibilityInstance( AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext );

		public virtual bool IsInputKey( Keys keyData )
		{
			return false;
		}

		protected virtual void OnOwnerKeyDown( object sender, KeyEventArgs e )
		{
		}

		protected override void OnDispose( )
		{
			if ( null != this.defaultOwner )
				this.defaultOwner.KeyDown -= this.OnOwnerKeyDown;

			this.elementBeingEdited = null;
		}
	}

	#endregion // EmbeddableEditorBase
}
