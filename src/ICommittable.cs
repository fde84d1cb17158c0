/*
 * Declares a single parameterless Commit call for the types that implement it.
 */
using System.Collections.Concurrent;

internal interface ICommittable
{
    void Commit();
}
