/*
 * Refreshable receiver that takes a full list of page properties in one update call.
 */
using System.Collections.Generic;

public interface IItemListReceiver : IRefreshable, IUiDispatcher
{
    void Update(List<PageProperties> items);
}
