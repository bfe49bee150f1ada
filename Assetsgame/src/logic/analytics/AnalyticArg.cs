/*
 * Tagged name and value pair for analytics events. GetValue boxes intValue or returns stringValue
 * according to type, and throws for any other type.
 */
using System;

namespace Assets.game.logic.analytics {
	public struct AnalyticArg {
		public string		name;
		public AnalyticArgType type;
		public string		stringValue;
		public int			intValue;

		public object GetValue () {
			switch (type) {
				case AnalyticArgType.Int: return intValue;
				case AnalyticArgType.String: return stringValue;
				default:	throw new Exception("Invalid type " + type);
			}
		}
	}
}
