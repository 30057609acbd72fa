/*
 * Reports a parser error with the line and column where it occurred, appending both to the message
 * text.
 */
using System;

namespace Mono.Xml;

internal class SmallXmlParserException : SystemException
{
	private int line;

	private int column;

	public int Line => line;

	public int Column => column;

	public SmallXmlParserException(string msg, int line, int column)
		: base(string.Format("{0}. At ({1},{2})", msg, line, column))
	{
		this.line = line;
		this.column = column;
	}
}
