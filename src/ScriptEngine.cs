// Withheld under the project's rule on hidden strings: the code-virtualisation store that runs the
// hidden bodies of LicenseManager and ModelLoader (StoreHolder) is not in the first commit,
// and no interpreter for it is written here. Every call of ccn or clj stops with an error.
using System;
using System.IO;

/// <summary>
/// State that every ScriptEngine of StoreHolder shares.
/// </summary>
internal sealed class StoreContext
{
}

/// <summary>
/// Runs the hidden body named by key from the store stream, with args (the instance first);
/// ccn for bodies without a result, clj for those with one.
/// </summary>
internal sealed class ScriptEngine
{
	private readonly StoreContext context;

	public ScriptEngine(StoreContext context)
	{
		this.context = context;
	}

	public void ccn(Stream store, string key, object[] args)
	{
		clj(store, key, args);
	}

	public object clj(Stream store, string key, object[] args)
	{
		throw new NotSupportedException("The code-virtualisation store is withheld: " + key);
	}
}
