/*
 * Filters the children of a JSON token through chainable Where calls. Each Where draws from the
 * pending result, or from the wrapped token's children when none is pending, stores a new lazy
 * LINQ sequence in result and returns the same Query, so calls narrow one another and nothing runs
 * until enumeration. Result hands back the sequence and clears it, so the next chain starts again
 * from the root.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WelbeVel.Tools;

namespace WelbeVel.ItemEditor {
	public class Query {
		private JToken token;
		/// <summary>
		/// Null means no filter is pending; otherwise holds the deferred sequence built by the last
		/// Where or WhereExists.
		/// </summary>
		private IEnumerable<JToken> result;
		public Query(JToken token) {
			this.token = token;
			result = null;
		}
		
		public JToken Token {
			get {
				return token;
			}
		}

		/// <summary>
		/// Any Condition not listed is read as an int and tested for equality. Proximity is strict:
		/// with value 10 and eps 1, 10.5 passes but 11 fails.
		/// </summary>
		public Query Where(string property, Condition equation, float value, string inObject = "", float eps = 1) {

			IEnumerable<JToken> from;

			if (result == null) {
				from = token;
			} else {
				from = result;
			}

			// With inObject set, the property is read from that child object of each element
			// rather than from the element itself.
			bool hasPath = inObject != String.Empty;

			IEnumerable<JToken> filtered = from jtoken in @from 
										   where hasPath ?
											    (
											     equation == Condition.Equal ? (jtoken[inObject].Value<float> (property) == value) :
											     equation == Condition.LessThan ? (jtoken[inObject].Value<float> (property) < value) :
											     equation == Condition.LessOrEqual ? (jtoken[inObject].Value<float>  (property) <= value) :
												equation == Condition.GreaterThan ? (jtoken[inObject].Value<float> (property) > value) :
												equation == Condition.GreaterOrEqual ? (jtoken[inObject].Value<float> (property) >= value) :
												equation == Condition.NotEqual ? (jtoken[inObject].Value<float> (property) != value) :
												equation == Condition.Proximity ? (Mathf.Abs(value - jtoken[inObject].Value<float> (property)) < eps) :
												(jtoken[inObject].Value<int> (property) == value)
												):
									           (
											     equation == Condition.Equal ? (jtoken.Value<float> (property) == value) :
											     equation == Condition.LessThan ? (jtoken.Value<float> (property) < value) :
											     equation == Condition.LessOrEqual ? (jtoken.Value<float>  (property) <= value) :
												equation == Condition.GreaterThan ? (jtoken.Value<float> (property) > value) :
												equation == Condition.GreaterOrEqual ? (jtoken.Value<float> (property) >= value) :
												equation == Condition.NotEqual ? (jtoken.Value<float> (property) != value) :
												equation == Condition.Proximity ? (Mathf.Abs(value - jtoken.Value<float> (property)) < eps) :
												(jtoken.Value<int> (property) == value)
												) //its an int property
										   select jtoken;

			result = filtered;

			return this;
		}

		public  void Reset() {
			result = null;
		}

		public Query Where(string property, string isValue, IEnumerable<JToken> customCollection = null,
			string inObject = "", string inSecondObject = "") {
			bool hasPath = inObject != String.Empty;
			IEnumerable<JToken> from;

			// A customCollection replaces both the pending result and the root as the source, yet
			// the filtered sequence still becomes the pending result.
			if (customCollection == null) {
				if (result == null) {
					from = token;
				} else {
					from = result;
				}
			} else {
				from = customCollection;
			}

			IEnumerable<JToken> filtered = from jtoken in @from
										   where hasPath ? 
																 (jtoken[inObject].Value<string> (property) == isValue) :
																 (jtoken.Value<string> (property) == isValue)
										   select jtoken;

			result = filtered;

			return this;
		}

		/// <summary>
		/// Looks up the one child whose propertyName field equals property and compares its "value"
		/// as a string; an element without such a child is skipped. SingleOrDefault throws if that
		/// name occurs more than once in the array.
		/// </summary>
		public Query Where(string property, string propertyName, string value, string inObject = "", string inSecondObject = "", IEnumerable<JToken> customCollection = null) {
			bool hasPath = inObject != String.Empty;
			bool hasSecondPath = inSecondObject != String.Empty;
			IEnumerable<JToken> from;

			if (customCollection == null) {
				if (result == null) {
					from = token;
				} else {
					from = result;
				}
			} else {
				from = customCollection;
			}

			// For example, with propertyName "name", property "Damage" and value "5", an element
			// is kept when its entries include {name: "Damage", value: "5"}; values are compared
			// as strings, so an integer 5 also matches.
			IEnumerable<JToken> filtered = from jtoken in @from
										   where hasPath ? 
																 (hasSecondPath ?
																  (jtoken[inObject][inSecondObject].SingleOrDefault(x => x[propertyName].ToString() == property)?["value"].ToString() == value) //second token.. i know it suck the syntax
																  :
																 (jtoken[inObject].SingleOrDefault(x => x[propertyName].ToString() == property)?["value"].ToString() == value)):
																 (jtoken.SingleOrDefault(x => x[propertyName].ToString() == property)?["value"].ToString() == value)
										   select jtoken;

			result = filtered;

			return this;
		}

		public Query WhereExists(string property, string inObject = "") {

			IEnumerable<JToken> from;

			if (result == null) {
				from = token;
			} else {
				from = result;
			}

			bool hasPath = inObject != string.Empty;

			// Values<JToken>() replaces each kept element by its children, so the pending result
			// then holds the contents of matching elements, not the elements.
			IEnumerable<JToken> filtered = (from jtoken in @from
											where hasPath ? (!(jtoken[inObject][property] == null)) : (!(jtoken[property] == null))
											select jtoken).Values<JToken> ();

			result = filtered;

			return this;
		}

		/// <summary>
		/// With a filter pending this returns the first element that has the property, not the
		/// property's value, and leaves the filter in place.
		/// </summary>
		public JToken GetObjectValue(string property) {
			if (result == null) {
				return token [property];
			}

			return result.FirstOrDefault (jToken => jToken [property] != null);
		}

		/// <summary>
		/// Same pattern as GetObjectValue, testing each element's entry at index.
		/// </summary>
		public JToken GetObjectInArray(int index) {
			if (result == null) {
				return token [index];
			}

			return result.FirstOrDefault(jToken => jToken [index] != null);
		}

		/// <summary>
		/// With no filter pending the root token itself is returned, and enumerating it yields its
		/// children.
		/// </summary>
		public IEnumerable<JToken> Result() {
			IEnumerable<JToken> filtered;

			if (result != null) {
				filtered = result;
				Reset ();
			} else {
				filtered = token;
			}

			return filtered;
		}

		/// <summary>
		/// Returns default(T) when the token is null or lacks the property, so an int lookup of a
		/// missing key gives 0.
		/// </summary>
		public static T GetItemValue<T> (JToken token, string property) {

			if (token == null) {
				return default(T);
			}

			if (token [property] == null) {
				return default(T);
			}

			return token.Value<T> (property);
		}
	}
}
