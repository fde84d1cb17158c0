/*
 * Contract for a refreshable, UI-dispatching receiver that takes a whole list of queue items in
 * one update.
 */
using System.Collections.Generic;

public interface IBatchReceiver : IRefreshable, IUiDispatcher
{
    void Update(List<IQueueItem> items);
}
