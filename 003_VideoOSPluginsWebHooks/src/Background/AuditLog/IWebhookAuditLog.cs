/*
 * Records that a webhook item was created, deleted or updated, each as an awaitable task.
 */
using System.Threading.Tasks;
using VideoOS.Platform;

namespace VideoOS.Plugins.WebHooks.Background.AuditLog
{
    public interface IWebhookAuditLog
    {
        Task CreatedAsync(Item item);
        Task DeletedAsync(Item item);
        Task UpdatedAsync(Item item);
    }
}
