using System;
using System.Reflection;
using System.Collections;

/// <summary>
/// JSON serialization/deserialization
/// </summary>
public class JsonUtil
{
    public JsonUtil() {
    }

    /// <summary>
    /// Checks to see if a JSON object was serialized with serializeToJSON(not compatible with arrays.)
    /// </summary>
    public static bool IsIObject(object json)
    {
        // Only a Hashtable whose "explicitType" entry is a non-empty string counts. Arrays and any
        // other value return false.
        if (json is Hashtable)
        {
            Hashtable h = (Hashtable)json;
            if (!String.IsNullOrEmpty((string)h["explicitType"]))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }


    /// <summary>
    /// Converts an object to a JSON object.
    /// </summary>
    /// <returns>The to json.</returns>
    /// <param name="objectIn">Object in.</param>
    public static Hashtable ToJson(IObject objectIn) {
        // Only public instance fields are written. Properties and non-public fields are skipped.
        FieldInfo[] fieldInfos = objectIn.GetType().GetFields(BindingFlags.Public |
                BindingFlags.Instance);
        Hashtable hashtable = new Hashtable();

        //Add the hidden explicit type value.
        hashtable.Add("explicitType", objectIn.explicitType);
        // Each value is tested in order: nested IObject, list, DateTime, then stored as is. A null
        // field fails every type test and is stored as null.
        foreach (FieldInfo i in fieldInfos) {
            if (i.GetValue(objectIn) is IObject) {
                IObject subObject = (IObject)i.GetValue(objectIn);
                hashtable.Add(i.Name, ToJson(subObject));
            } else if (i.GetValue(objectIn) is IList) {
                IList list = (IList)i.GetValue(objectIn);
                hashtable.Add(i.Name, ToJson(list));
            } else if (i.GetValue(objectIn) is DateTime) {
                DateTime date = (DateTime)i.GetValue(objectIn);
                // The "s" format gives year-month-dayThour:minute:second with no offset, so a
                // fixed offset suffix is appended.
                hashtable.Add(i.Name, date.ToString("s") + "+0000");
            } else {
                hashtable.Add(i.Name, i.GetValue(objectIn));
            }
        }
        return hashtable;
    }

    /// <summary>
    /// Converts a pure .Net array list into an ArrayList of hashtables that can be converted into a JSON string.
    /// </summary>
    /// <returns>The to json.</returns>
    /// <param name="listIn">List in.</param>
    public static ArrayList ToJson(IList listIn) {
        ArrayList arrayList = new ArrayList();
        // Every element must be an IObject, because the foreach cast throws on any other element
        // type.
        foreach (IObject i in listIn) {
            arrayList.Add(ToJson(i));
        }
        return arrayList;
    }


    /// <summary>
    /// Creates an instance of an object based on the hidden "explicitType" field.
    /// </summary>
    /// <returns>The object.</returns>
    /// <param name="json">Json.</param>
    public static IObject FromJson(Hashtable json) {
        //Create a .net object based on the JSON object.
        string className = (string)json["explicitType"];
        // A table without a type name yields null rather than an exception.
        if (className == null) {
            return null;
        } else {
            // Only the part after the last dot is kept, so "a.b.Player" is looked up as "Player".
            // Type.GetType with a bare name only finds types declared without a namespace.
            className = className.Substring(className.LastIndexOf('.') + 1);
        }
        Type type = Type.GetType(className);
        if (type == null) {
            UnityEngine.Debug.LogError("Unknown className:" + className);
            return null;
        }

        // The type must implement IObject and have a public parameterless constructor, otherwise
        // this throws.
        IObject obj = (IObject)Activator.CreateInstance(type);

        return FillFromJson(obj, json);

    }

    /// <summary>
    /// Fills the passed in object with the JSON object's data.
    /// </summary>
    /// <returns>The from json.</returns>
    /// <param name="objectIn">Object in.</param>
    /// <param name="json">Json.</param>
    public static IObject FillFromJson(IObject objectIn, Hashtable json) {
        FieldInfo[] fieldInfos = objectIn.GetType().GetFields(BindingFlags.Public |
                BindingFlags.Instance);

        foreach (FieldInfo i in fieldInfos) {
            // Absent or null keys leave the field at its current value. explicitType is never
            // copied into a field.
            if (json[i.Name] == null || i.Name == "explicitType") {
                continue;
            }
            Type jsonType = json[i.Name].GetType();
            object value = json[i.Name];
            if (jsonType.Equals(typeof(ArrayList))) {
                // An array in the JSON requires a generic list field, whose first type argument
                // sets the element type. Each element must be a Hashtable and is built through
                // FromJson.
                Type[] typeParameters = new Type[] { i.FieldType.GetGenericArguments()[0] };
                Type genericType = typeof(System.Collections.Generic.List<> ).MakeGenericType(typeParameters);
                IList list = (IList)Activator.CreateInstance(genericType);
                ArrayList jsonArray = (ArrayList)value;
                foreach (Hashtable j in jsonArray) {
                    list.Add(FromJson(j));
                }
                // The field is replaced with a new list, not appended to.
                i.SetValue(objectIn, list);
            } else if (jsonType.Equals(typeof(Hashtable))) {
                //Check to see if this is an explicitType object.
                Hashtable subJson = (Hashtable)value;
                // A table with a type name becomes an object, and one with date and timezone
                // becomes a DateTime. Any other table leaves the field unchanged.
                if (subJson["explicitType"] != null) {
                    IObject obj = FromJson(subJson);
                    i.SetValue(objectIn, obj);
                } else if (subJson["date"] != null && subJson["timezone"] != null) {
                    //parse UTC date
                    try {
                        TimeZoneInfo tiZone = TimeZoneInfo.FindSystemTimeZoneById((string)subJson["timezone"]);
                        // The parsed date is converted from the named zone into local time.
                        DateTime dt = TimeZoneInfo.ConvertTime(DateTime.Parse((string)subJson["date"]), tiZone, TimeZoneInfo.Local);
                        i.SetValue(objectIn, dt);
                    } catch (TimeZoneNotFoundException) {
                        //Mono on iOS doesn't always get this deserialized properly so it's just local time.
                        i.SetValue(objectIn, DateTime.Parse((string)subJson["date"]));
                    }
                } else {
                    //Some other unknown object type embedded in a JSON in a JSON.
                }
            } else if (i.FieldType.Equals(typeof(string))) {
                if (value is string) {
                    i.SetValue(objectIn, value);
                } else {
                    i.SetValue(objectIn, value.ToString());
                }
            } else if (i.FieldType.Equals(typeof(bool))) {
                // This is an unboxing cast, so the JSON value must already be a bool.
                i.SetValue(objectIn, (bool)value);
            } else  //Now we've  got some numbers to  deal with that are actually doubles.
            if (jsonType.Equals(typeof(double))) {


                // JSON numbers arrive as doubles. Convert.ToInt32 rounds half to even, so 2.5
                // gives 2 and 3.5 gives 4. Numeric fields of other types receive nothing.
                if (i.FieldType.Equals(typeof(int))) {
                    i.SetValue(objectIn, Convert.ToInt32((double)value));
                } else if (i.FieldType.Equals(typeof(float))) {
                    i.SetValue(objectIn, Convert.ToSingle(value));
                } else if (i.FieldType.Equals(typeof(double))) {
                    i.SetValue(objectIn, value);
                }
            }
        }

        return objectIn;
    }

}
