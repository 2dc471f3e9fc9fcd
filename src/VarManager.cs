/*
 * Keeps a name-keyed table of VarData entries that persists across scene loads; callers register a
 * typed VarData<T> once, then read, write, add to or reset it by name. The Generic methods first
 * ask GetType for the entry's stored type, convert an object argument to int, float, bool or
 * string, and forward to the typed method. SetVar, AddToVar, ResetVar and GetType log a warning
 * for unknown names, while GetVar<T> throws.
 */
using UnityEngine;
using System.Collections;

/// Keeps the registered VarData objects, which are otherwise
/// anonymous objects, and gives access to them by name.

public class VarManager : Singleton<VarManager>
{
	/// <summary>
	/// Maps each var name to its registered VarData&lt;T&gt;; the Hashtable indexer returns null
	/// for a missing key, which every lookup here depends on.
	/// </summary>
	private Hashtable _vars = new Hashtable();
	
	private void Start()
	{
		// Keeps this manager, and so every registered var, alive when scenes change.
		DontDestroyOnLoad( this.gameObject );
	}

	public void RegisterVar<T>( VarData<T> varData )
	{ 
		// First registration wins: a later VarData with the same name is ignored without any
		// warning.
		if ( _vars.ContainsKey( varData.varName ) == false )
		{ 
			_vars.Add( varData.varName, varData );
		}
	}

	public T GetVar<T>( string varName )
	{ 
		// The as-cast yields null both for an unknown name and for a T unlike the registered type,
		// e.g. GetVar<float> on an int var, so either case reaches the throw below.
		VarData<T> varData = _vars[ varName ] as VarData<T>;
		
		if ( varData != null )
		{ 
			return varData.val;
		}

		throw new UnityException( "VarManager.GetVar: Unknown var name: " + varName );
	}

	public object GetVarGeneric( string varName )
	{ 
		System.Type type = GetType( varName );

		// Only int, float, bool and string are handled; any other registered type, or an unknown
		// name, returns null.
		if ( type == typeof( int ) )
		{ 
			return GetVar<int>( varName );
		}

		if ( type == typeof( float ) )
		{ 
			return GetVar<float>( varName );
		}

		if ( type == typeof( bool ) )
		{ 
			return GetVar<bool>( varName );
		}

		if ( type == typeof( string ) )
		{ 
			return GetVar<string>( varName );
		}

		return null;
	}

	public void SetVar<T>( string varName, T val )
	{ 
		VarData<T> varData = _vars[ varName ] as VarData<T>;
		
		if ( varData != null )
		{ 
			varData.val = val;
		}
		else
		{ 
			Debug.LogWarning( "VarManager.SetVar: Unknown var name: " + varName );
		}
	}

	public void SetVarGeneric( string varName, object val )
	{ 
		System.Type type = GetType( varName );

		// Convert throws when val cannot become the target type, e.g. a non-numeric string for an
		// int var; vars of other types are left unchanged.
		if ( type == typeof( int ) )
		{ 
			SetVar<int>( varName, System.Convert.ToInt32( val ) );
		}
		else if ( type == typeof( float ) )
		{ 
			SetVar<float>( varName, System.Convert.ToSingle( val ) );
		}
		else if ( type == typeof( bool ) )
		{ 
			SetVar<bool>( varName, System.Convert.ToBoolean( val ) );
		}
		else if ( type == typeof( string ) )
		{ 
			SetVar<string>( varName, System.Convert.ToString( val ) );
		}
	}

	public void AddToVar<T>( string varName, T diff )
	{ 
		VarData<T> varData = _vars[ varName ] as VarData<T>;
		
		if ( varData != null )
		{ 
			// The arithmetic for the addition lives in VarData<T>.AddToVar, not in the manager.
			varData.AddToVar( diff );
		}
		else
		{ 
			Debug.LogWarning( "VarManager.AddToVar: Unknown var name: " + varName );
		}
	}

	public void AddToVarGeneric( string varName, object val )
	{ 
		System.Type type = GetType( varName );

		if ( type == typeof( int ) )
		{ 
			AddToVar<int>( varName, System.Convert.ToInt32( val ) );
		}
		else if ( type == typeof( float ) )
		{ 
			AddToVar<float>( varName, System.Convert.ToSingle( val ) );
		}
		else if ( type == typeof( bool ) )
		{ 
			AddToVar<bool>( varName, System.Convert.ToBoolean( val ) );
		}
		else if ( type == typeof( string ) )
		{ 
			AddToVar<string>( varName, System.Convert.ToString( val ) );
		}
	}

	public System.Type GetType( string varName )
	{ 
		// Casting to the non-generic VarData matches any registered T, so the stored type can be
		// read without knowing it in advance.
		VarData varData = _vars[ varName ] as VarData;
		
		if ( varData != null )
		{ 
			return varData.type;
		}

		Debug.LogWarning( "VarManager.SetVar: Unknown var name: " + varName );

		return null;
	}

	public string GetVarString( string varName )
	{ 
		VarData varData = _vars[ varName ] as VarData;

		return varData.ToString();
	}
	
	public float GetVarFloat( string varName )
	{ 
		VarData varData = _vars[ varName ] as VarData;
		
		// An int var is widened to float, e.g. 3 comes back as 3.0f; any type other than int or
		// float gives 0.
		if ( varData.type == typeof( int ) )
		{ 
			return GetVar<int>( varName );
		}

		if ( varData.type == typeof( float ) )
		{ 
			return GetVar<float>( varName );
		}

		return 0.0f;
	}

	public bool HasVar( string varName )
	{ 
		// True for any registered name, whatever its type.
		return ( _vars[ varName ] != null );
	}

	public void ResetVar( string varName )
	{ 
		VarData varData = _vars[ varName ] as VarData;
		
		if ( varData != null )
		{ 
			varData.Reset();
		}
		else
		{ 
			Debug.LogWarning( "VarManager.ResetVar: Unknown var name: " + varName );
		}
	}
	
	public void Reset()
	{ 
		// ResetVar neither adds nor removes entries, so enumerating Keys while calling it leaves
		// the table's key set unchanged.
		foreach ( string varName in _vars.Keys )
		{ 
			ResetVar( varName );
		}
	}

	public void OnApplicationQuit()
	{
		// Drops every registration when the application quits.
		_vars.Clear();
	}
}
