/*
 * Tracks event handlers attached for Lua functions, mapping each delegate to the
 * RegisterEventHandler that attached it, so that disposing the container detaches every handler
 * still recorded. RegisterEventHandler calls Add and Remove. Both dispose paths detach each entry
 * and then clear the map.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace GalriZa
{
public class EventHandlerContainer : IDisposable
{
	private Dictionary<Delegate, RegisterEventHandler> _dict;

public EventHandlerContainer()
{
	this._dict = new Dictionary<Delegate, RegisterEventHandler>();
}

private void DisposeManaged()
{
	Dictionary<Delegate, RegisterEventHandler>.Enumerator enumerator;

	enumerator = this._dict.GetEnumerator();
	if (enumerator.MoveNext())
	{
		KeyValuePair<Delegate, RegisterEventHandler> pair;
		do
		{
			pair = enumerator.Current;
			// RemovePending only detaches the handler and leaves this dictionary alone. Calling
			// RegisterEventHandler.Remove here instead would change the dictionary during
			// enumeration and throw.
			pair.Value.RemovePending(pair.Key);
		}
		while (enumerator.MoveNext());
	}
	this._dict.Clear();
}

private void DisposeUnmanaged()
{
	Dictionary<Delegate, RegisterEventHandler>.Enumerator enumerator;

	enumerator = this._dict.GetEnumerator();
	if (enumerator.MoveNext())
	{
		KeyValuePair<Delegate, RegisterEventHandler> pair;
		do
		{
			pair = enumerator.Current;
			pair.Value.RemovePending(pair.Key);
		}
		while (enumerator.MoveNext());
	}
	this._dict.Clear();
}

public void Add(Delegate handler, RegisterEventHandler eventInfo)
{
	// Dictionary.Add throws ArgumentException when an equal delegate is already a key; Remove on a
	// missing key simply does nothing.
	this._dict.Add(handler, eventInfo);
}

public void Remove(Delegate handler)
{
	this._dict.Remove(handler);
}

[HandleProcessCorruptedStateExceptions()]
protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
{
	if (!disposing)
	{
		this.DisposeUnmanaged();
	}
	else
	{
		this.DisposeManaged();
	}
}

public void Dispose()
{
	this.Dispose(true);
	System.GC.SuppressFinalize(this);
}
}
}
