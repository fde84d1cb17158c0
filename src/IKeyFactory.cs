/*
 * Builds a key from a count and four flags, and turns a key into a serialized object.
 */
using MiteZa.fservices.KeyService;

internal interface IKeyFactory
{
    FKey CreateKey(int count, bool optionA, bool optionB, bool optionC, bool optionD);
    object SerializeKey(FKey key);
}
