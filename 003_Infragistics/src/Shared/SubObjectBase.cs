using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Handles a property change notification of a sub-object.
	/// </summary>
	public delegate void SubObjectPropChangeEventHandler( PropChangeInfo propChange );

	/// <summary>
	/// Handles the disposal notification of a sub-object.
	/// </summary>
	public delegate void SubObjectDisposedEventHandler( SubObjectBase sender );

	#region PropChangeInfo

	/// <summary>
	/// Describes a property change: the object that changed, the property and the change
	/// that triggered it, if any.
	/// </summary>
	public class PropChangeInfo
	{
		private object source;
		private Enum propId;
		private PropChangeInfo trigger;

		public PropChangeInfo( object source, Enum propId, PropChangeInfo trigger )
		{
			this.source = source;
			this.propId = propId;
			this.trigger = trigger;
		}

		public object Source { get { return this.source; } }

		public Enum PropId { get { return this.propId; } }

		public PropChangeInfo Trigger { get { return this.trigger; } }

		/// <summary>
		/// Returns the first link of the trigger chain (this one included) whose Source is
		/// source; with null, the last link, i.e. the original change.
		/// </summary>
		public PropChangeInfo FindTrigger( object source )
		{
			for ( PropChangeInfo info = this; info != null; info = info.trigger )
			{
				if ( source == null ? info.trigger == null : info.source == source )
					return info;
			}

			return null;
		}
	}

	#endregion // PropChangeInfo

	#region SubObjectBase

	/// <summary>
	/// Base of the objects a component exposes as properties; notifies its listeners of
	/// property changes and of its disposal.
	/// </summary>
	public abstract class SubObjectBase : IDisposable
	{
		private bool disposed;

		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		public event SubObjectDisposedEventHandler SubObjectDisposed;

		public bool Disposed { get { return this.disposed; } }

		protected void NotifyPropChange( Enum propId )
		{
			this.NotifyPropChange( propId, null );
		}

		protected void NotifyPropChange( Enum propId, PropChangeInfo trigger )
		{
			this.RaisePropChanged( new PropChangeInfo( this, propId, trigger ) );
		}

		/// <summary>
		/// Passes a notification to the listeners unchanged.
		/// </summary>
		protected void RaisePropChanged( PropChangeInfo propChange )
		{
			if ( null != this.SubObjectPropChanged )
				this.SubObjectPropChanged( propChange );
		}

		/// <summary>
		/// True when a property differs from its default.
		/// </summary>
		public virtual bool ShouldSerialize( )
		{
			return false;
		}

		public virtual void Reset( )
		{
		}

		protected virtual void OnDispose( )
		{
		}

		public void Dispose( )
		{
			if ( this.disposed )
				return;

			this.disposed = true;
			this.OnDispose( );

			if ( null != this.SubObjectDisposed )
				this.SubObjectDisposed( this );
		}
	}

	#endregion // SubObjectBase
}
