/*
 * Lists four node kinds, ObjectID, Object, Array and Property, which take the values 0 to 3 by
 * default.
 */
namespace CYMENEX.DataAccess.MongoDB {
	public enum MongoDBNodeType {
		ObjectID,
		Object,
		Array,
		Property
	}
}
