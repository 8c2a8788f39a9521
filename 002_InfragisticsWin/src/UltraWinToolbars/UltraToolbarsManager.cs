using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// How the form that the toolbars manager is docked within is shown.
	/// </summary>
	public enum FormDisplayStyle
	{
		/// <summary>The form keeps its own outline.</summary>
		Standard,

		/// <summary>The form gets rounded corners that follow its size.</summary>
		RoundedSizable
	}

	/// <summary>
	/// Component that shapes the form it is docked within according to <see cref="FormDisplayStyle"/>.
	/// </summary>
	public class UltraToolbarsManager : Component
	{
		private const int					cornerRadius				= 8;

		private bool						office2007UICompatibility	= false;
		private FormDisplayStyle			formDisplayStyle			= FormDisplayStyle.Standard;
		private ContainerControl			dockWithinContainer			= null;

		#region Properties

		/// <summary>
		/// Whether the manager keeps to the Office 2007 user interface.
		/// </summary>
		public bool Office2007UICompatibility
		{
			get { return this.office2007UICompatibility; }
			set { this.office2007UICompatibility = value; }
		}

		/// <summary>
		/// The outline given to the form in <see cref="DockWithinContainer"/>.
		/// </summary>
		public FormDisplayStyle FormDisplayStyle
		{
			get { return this.formDisplayStyle; }
			set
			{
				this.formDisplayStyle = value;
				this.UpdateFormRegion();
			}
		}

		/// <summary>
		/// The container the manager belongs to. Its size changes are followed, so the outline
		/// always fits the form.
		/// </summary>
		public ContainerControl DockWithinContainer
		{
			get { return this.dockWithinContainer; }
			set
			{
				if ( this.dockWithinContainer != null )
					this.dockWithinContainer.SizeChanged -= new EventHandler( this.OnContainerSizeChanged );

				this.dockWithinContainer = value;

				if ( this.dockWithinContainer != null )
					this.dockWithinContainer.SizeChanged += new EventHandler( this.OnContainerSizeChanged );

				this.UpdateFormRegion();
			}
		}

		#endregion // Properties

		private void OnContainerSizeChanged( object sender, EventArgs e )
		{
			this.UpdateFormRegion();
		}

		/// <summary>
		/// RoundedSizable clips the form to a rounded rectangle of its current size; any other
		/// style removes the clipping.
		/// </summary>
		private void UpdateFormRegion()
		{
			Form form = this.dockWithinContainer as Form;

			if ( form == null )
				return;

			if ( this.formDisplayStyle != FormDisplayStyle.RoundedSizable )
			{
				form.Region = null;
				return;
			}

			// The path ends one pixel inside its rectangle, so one pixel more keeps the last column and row.
			using ( GraphicsPath path = DrawUtility.GetRoundedRectPath( new Rectangle( 0, 0, form.Width + 1, form.Height + 1 ), cornerRadius ) )
				form.Region = new Region( path );
		}

		/// <summary>
		/// Stops following the container's size.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
				this.DockWithinContainer = null;

			base.Dispose( disposing );
		}
	}
}
