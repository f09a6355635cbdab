using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine: no objects, time at 0, empty PlayerPrefs in memory, the
/// scripts' static fields back at their first values, and the scenes registered.
/// </summary>
public abstract class Fresh
{
	protected Fresh()
	{
		Host.Reset();
		Host.Log = line => { };
		foreach (Type t in typeof(MyDefine).Assembly.GetTypes())
			if (t.Namespace == null && t.TypeInitializer != null && !t.IsGenericTypeDefinition)
				t.TypeInitializer.Invoke(null, null);
		Scenes.RegisterAll();
	}
}
