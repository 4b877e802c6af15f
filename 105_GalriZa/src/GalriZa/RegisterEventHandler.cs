/*
 * Binds one event on one target object to Lua functions. Add wraps a function in a delegate of the
 * event's handler type through Module1.GetDelegate, attaches it to the event and records it in the
 * shared EventHandlerContainer. The Remove overloads detach the delegate and drop its record.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GalriZa
{
public class RegisterEventHandler
{
	private object _target;
	private EventInfo _eventInfo;
	private EventHandlerContainer _pendingEvents;

public RegisterEventHandler(EventHandlerContainer pendingEvents, object target, EventInfo eventInfo)
{
	this._target = target;
	this._eventInfo = eventInfo;
	this._pendingEvents = pendingEvents;
}

public unsafe Delegate Add(LuaFunction function)
{
	Delegate handler;

	handler = Module1.GetDelegate(Module1.GlobLua, this._eventInfo.EventHandlerType, function);
	this._eventInfo.AddEventHandler(this._target, handler);
	this._pendingEvents.Add(handler, this);
	return handler;
}

public unsafe void Remove(LuaFunction function)
{
	Delegate handler;

	handler = Module1.GetDelegate(Module1.GlobLua, this._eventInfo.EventHandlerType, function);
	this._eventInfo.RemoveEventHandler(this._target, handler);
	this._pendingEvents.Remove(handler);
}

public void Remove(Delegate handlerDelegate)
{
	this._eventInfo.RemoveEventHandler(this._target, handlerDelegate);
	this._pendingEvents.Remove(handlerDelegate);
}

/// <summary>
/// Detaches the handler without touching the container, so EventHandlerContainer can call this
/// while it enumerates its own dictionary.
/// </summary>
internal void RemovePending(Delegate handlerDelegate)
{
	this._eventInfo.RemoveEventHandler(this._target, handlerDelegate);
}
}
}
