/*
 * Parse-error exception that appends the position to the message, e.g. "Bad tag. At (3,14)", and
 * keeps line and column.
 */
using System;

namespace Mono.Xml {
	internal class SmallXmlParserException : SystemException {
		private int line;
		private int column;

		public SmallXmlParserException (string msg, int line, int column)
			: base (String.Format ("{0}. At ({1},{2})", msg, line, column))
		{
			this.line = line;
			this.column = column;
		}

		public int Line {
			get { return line; }
		}

		public int Column {
			get { return column; }
		}
	}
}
