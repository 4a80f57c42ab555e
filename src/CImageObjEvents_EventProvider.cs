/*
 * Connects managed event subscribers to the image object's COM connection point. The constructor
 * keeps the container it is given. Init looks up the point for the _IImageObjEvents IID and starts
 * an empty list of sink helpers. Each sink helper carries a cookie field for one connection.
 */
namespace ImageFx {
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Collections;
	using System.Runtime.InteropServices.ComTypes;
	using System.Runtime.CompilerServices;
	
	internal sealed partial class _IImageObjEvents_EventProvider : _IImageObjEvents_Event, IDisposable {
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private UCOMIConnectionPoint m_ConnectionPoint;
		private void Init() {
			// Interface ID of the event source: the events interface the component exposes.
			Guid iIID = typeof(_IImageObjEvents).GUID;
			// An unknown IID makes this call throw a COMException before the list is created, so
			// m_aEventSinkHelpers stays null.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref iIID, out this.m_ConnectionPoint);
			this.m_aEventSinkHelpers = new ArrayList();
		}

		public _IImageObjEvents_EventProvider(object conpoint_container) {
			// The cast performs a QueryInterface and throws InvalidCastException when the object
			// is not a connection point container.
			this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)conpoint_container;
		}

		public void Dispose() {
			// MethodInfo.Invoke dispatches virtually, so this runs the instance's own Finalize;
			// SuppressFinalize then keeps the collector from running it a second time.
			typeof(object).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
			GC.SuppressFinalize(this);
		}
	}

	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IImageObjEvents_SinkHelper : _IImageObjEvents {
		public int m_dwCookie;

		internal _IImageObjEvents_SinkHelper() {
			// The cookie starts at zero until a connection value is stored in it.
			this.m_dwCookie = 0;
		}
	}
}
