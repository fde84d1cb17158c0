/*
 * Job runner contract that publishes or reverts printable items, clears one type or resets
 * everything, counts items, and visits them one at a time or by batch.
 */
using System;

internal interface IJobRunner
{
    void Publish<T>(T item) where T : IPrintable;
    void Revert<T>(T item) where T : IPrintable;
    void Clear<T>();
    void Reset();
    int GetCount();
    void ForEachItem<T>(Action<T> action) where T : IPrintable;
    void ForEachBatch<T>(Action<T> action) where T : IPrintable;
}
