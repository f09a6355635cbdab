using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine: no objects, time at 0, empty PlayerPrefs in memory, the
/// static fields of the scripts and scene builders back at their first values, and the scenes
/// registered.
/// </summary>
public abstract class Fresh : IDisposable
{
	static List<KeyValuePair<FieldInfo, object>> firstValues;

	protected Fresh()
	{
		Host.Reset();
		Host.Log = line => { };
		if (firstValues == null)
		{
			firstValues = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Assembly a in new[] { typeof(MyDefine).Assembly, typeof(Scenes).Assembly })
				foreach (Type t in a.GetTypes())
					if (t.Namespace == null && !t.IsGenericTypeDefinition)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly)
								firstValues.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
		}
		foreach (KeyValuePair<FieldInfo, object> v in firstValues)
			v.Key.SetValue(null, v.Value);
		Scenes.RegisterAll();
	}

	/// <summary>Every test ends without an exception or a logged error (such as a clip event with no receiver).</summary>
	public void Dispose()
	{
		Assert.DoesNotContain(Host.Lines, l => l.StartsWith("Exception") || l.StartsWith("Error"));
	}
}
