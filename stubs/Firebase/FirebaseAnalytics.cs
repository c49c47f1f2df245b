// Stand-in for the Firebase Analytics plug-in: an event is printed, with its parameters, instead of
// being sent.
using System;
using System.Globalization;

namespace Firebase.Analytics {

	/// <summary>One named value of an event: text, a whole number or a real number.</summary>
	public class Parameter {
		internal readonly string name;
		internal readonly string value;

		public Parameter (string parameterName, string parameterValue) {
			name = parameterName;
			value = parameterValue;
		}

		public Parameter (string parameterName, long parameterValue) {
			name = parameterName;
			value = parameterValue.ToString(CultureInfo.InvariantCulture);
		}

		public Parameter (string parameterName, double parameterValue) {
			name = parameterName;
			value = parameterValue.ToString(CultureInfo.InvariantCulture);
		}
	}

	public static class FirebaseAnalytics {

		/// <summary>Prints one line: "[analytics] Name key=value key=value".</summary>
		public static void LogEvent (string name, params Parameter[] parameters) {
			string line = "[analytics] " + name;
			foreach (Parameter parameter in parameters) {
				line += " " + parameter.name + "=" + parameter.value;
			}
			Console.WriteLine(line);
		}
	}
}
