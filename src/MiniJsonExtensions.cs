using System.Collections;
using System.Collections.Generic;


/// <summary>
/// MiniJSON uses wierd nomenclature for serializing and deserializing so these are just convenience wrappers
/// around those methods with simple typing removing the need for casts in derived class inheritance.
/// </summary>
public static class MiniJsonExtensions
{
	/// <summary>
	/// These wrap MiniJSON so callers get typed results without casts.
	/// </summary>
	public static string toJson( this Hashtable obj )
	{
		return MiniJSON.jsonEncode( obj );
	}

	public static string toJson( this Dictionary<string,string> obj )
	{
		return MiniJSON.jsonEncode( obj );
	}

	
	public static ArrayList arrayListFromJson( this string json )
	{
		// "as" yields null instead of throwing when the top-level value is not an array.
		return MiniJSON.jsonDecode( json ) as ArrayList;
	}

	
	/// <summary>
	/// Likewise yields null when the top-level value is not an object.
	/// </summary>
	public static Hashtable hashtableFromJson( this string json )
	{
		return MiniJSON.jsonDecode( json ) as Hashtable;
	}
}
