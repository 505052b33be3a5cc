/*
 * Callback types for plugin events: one receives a CEvent, the other takes no arguments.
 */
using UnityEngine;


namespace UnionAssets.FLE {
	public delegate void DataEventHandlerFunction(CEvent e);

	public delegate void EventHandlerFunction();
}
