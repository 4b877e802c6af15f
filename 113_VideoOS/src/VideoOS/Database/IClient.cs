/*
 * Disposable client contract with Open and Close, three Connect overloads that return an
 * IConnection, and Disconnect.
 */
using System;

namespace VideoOS.Database
{
	public interface IClient : IDisposable
	{
		void Open();

		void Close();

		IConnection Connect(IConnectionAttributes attrs);

		IConnection Connect(string serverName, int portNumber);

		IConnection Connect(IServer server);

		void Disconnect(IConnection connection);
	}
}
