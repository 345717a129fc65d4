#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region ValidationBridge

	/// <summary>
	/// Answers the naming questions of the automatic naming with the checks that the model's validation holds.
	/// </summary>
	internal static class ValidationBridge
	{
		/// <summary>
		/// Whether no other relation of the model carries the given name.
		/// </summary>
		public static bool IsRelationNameUnique(global::dratenix.Dsl.PersistentRelation relation, string name)
		{
			global::System.Collections.Generic.Dictionary<string, global::dratenix.Dsl.PersistentRelation> names = new global::System.Collections.Generic.Dictionary<string, global::dratenix.Dsl.PersistentRelation>();
			foreach (global::dratenix.Dsl.PersistentObjectBase type in ValidationBridge.GetTypes(relation))
			{
				global::dratenix.Dsl.PersistentObjectModel.doValidateRelationNamesUnique(null, type, names);
			}
			global::dratenix.Dsl.PersistentRelation owner;
			return !names.TryGetValue(name, out owner) || owner == relation;
		}

		/// <summary>
		/// Whether the given role end name is still free in the given type (its properties, its relation ends and those it inherits).
		/// </summary>
		public static bool IsRoleNameUnique(global::dratenix.Dsl.PersistentObjectBase type, string name)
		{
			global::System.Collections.Generic.Dictionary<string, global::dratenix.Dsl.PersistentRelation> names = new global::System.Collections.Generic.Dictionary<string, global::dratenix.Dsl.PersistentRelation>();
			global::dratenix.Dsl.PersistentObjectModel.doValidateRelEndNamesUnique(null, type, names);
			return !names.ContainsKey(name);
		}

		/// <summary>
		/// The types of the model that holds the relation, or its two ends when it is in no model.
		/// </summary>
		private static global::System.Collections.Generic.List<global::dratenix.Dsl.PersistentObjectBase> GetTypes(global::dratenix.Dsl.PersistentRelation relation)
		{
			global::System.Collections.Generic.List<global::dratenix.Dsl.PersistentObjectBase> types = new global::System.Collections.Generic.List<global::dratenix.Dsl.PersistentObjectBase>();
			global::dratenix.Dsl.PersistentObjectModel model = ValidationBridge.GetModel(relation.Source) ?? ValidationBridge.GetModel(relation.Target);
			if (model == null)
			{
				types.Add(relation.Source);
				types.Add(relation.Target);
				return types;
			}
			types.AddRange(model.PersistentObjects);
			if (model.PersistentRootObject != null)
			{
				types.Add(model.PersistentRootObject);
			}
			return types;
		}

		private static global::dratenix.Dsl.PersistentObjectModel GetModel(global::dratenix.Dsl.PersistentObjectBase type)
		{
			global::dratenix.Dsl.PersistentObject persistentObject = type as global::dratenix.Dsl.PersistentObject;
			if (persistentObject != null)
			{
				return persistentObject.PersistentObjectModel;
			}
			global::dratenix.Dsl.PersistentRootObject rootObject = type as global::dratenix.Dsl.PersistentRootObject;
			return rootObject != null ? rootObject.PersistentObjectModel : null;
		}
	}
	#endregion
}
#pragma warning restore 1591
