/*
 * Invokes the supplied function when Update runs, not at construction, to get an array of
 * access-control key/value sequences, and passes it to the repository updater's Save. The
 * notification joins the action's name and the updater's UpdateMessage, read after Save returns.
 * It is raised only when Save did not throw.
 */
using System;
using System.Collections.Generic;
using EventServerInstallerCommon.XmlDocument;

namespace EventServerDbUpdate.UpdateActions
{
    public sealed class UpdateMd5ToSha1InTableAction : IUpdateAction
    {
        private readonly IRepositoryUpdater<KeyValuePair<string, string>> _repositoryUpdater;
        private readonly Func<IEnumerable<KeyValuePair<string, string>>[]> _accessControlElementsFunction;

        public event UpdateEventHandler UpdateNotification;

        public UpdateMd5ToSha1InTableAction(IRepositoryUpdater<KeyValuePair<string, string>> repositoryUpdater, Func<IEnumerable<KeyValuePair<string, string>>[]> accessControlElementsFunction)
        {
            _repositoryUpdater = repositoryUpdater;
            _accessControlElementsFunction = accessControlElementsFunction;
        }

        public string Name => nameof(UpdateMd5ToSha1InTableAction);

        public void Update()
        {
            _repositoryUpdater.Save(_accessControlElementsFunction.Invoke());

            UpdateNotification?.Invoke(this, new UpdateEventArgs($"{Name}-{_repositoryUpdater.UpdateMessage}"));
        }
    }
}
