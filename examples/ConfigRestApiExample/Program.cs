// Example for part 059 (no part calls it): starts the REST stand-in on 127.0.0.1 with one plug-in item and one monitor,
// then runs the client's jobs through ConfigRestApiClientFactory: read the item, read the monitor, rename it, delete the item
// and read it again (404 expected: exit 0; any other API error: exit 1).
// usage: ConfigRestApiExample <port> <server token> <client token> <monitor name>
using System;
using VideoOS.EventServer.Common.ConfigRestApi.Client;
using VideoOS.ManagementServer.ConfigRestApi;

internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length < 4)
        {
            Console.Error.WriteLine("usage: ConfigRestApiExample <port> <server token> <client token> <monitor name>");
            return 2;
        }
        Guid kind = Guid.NewGuid(), item = Guid.NewGuid(), monitor = Guid.NewGuid();
        using (var server = new ConfigRestApiServer(int.Parse(args[0]), args[1]))
        {
            server.AddItem(kind, item, "Door 1");
            server.AddMonitor(monitor, "Monitor 1");
            server.Start();
            var client = ConfigRestApiClientFactory.CreateInstance(server.BaseUri, () => args[2]);
            try
            {
                Console.WriteLine("item: " + client.GetOnemipItemsInAmipKindsAsync(kind, item).Result.Data["name"]);
                Console.WriteLine("monitor: " + client.GetmonitorsByIdAsync(monitor, "a,b").Result.Data.Name);
                Console.WriteLine("renamed: " + client.PutmonitorsByIdAsync(monitor, new Monitors { Name = args[3] }).Result.Data.Name);
                Console.WriteLine("delete: " + client.DeletemipKindsByIdmipItemsAsync(kind, item).Result.State);
                try
                {
                    Console.WriteLine("item again: " + client.GetOnemipItemsInAmipKindsAsync(kind, item).Result.Data);
                }
                catch (AggregateException ex) when (ex.InnerException is ApiException api && api.StatusCode == 404)
                {
                    Console.WriteLine("item again: 404, deleted"); // the answer expected after the delete
                }
            }
            catch (AggregateException ex) when (ex.InnerException is ApiException api)
            {
                Console.WriteLine($"ApiException {api.StatusCode} ({api.GetType().Name}): {api.Message.Split('\n')[0]} {api.Response}");
                return 1;
            }
        }
        return 0;
    }
}
