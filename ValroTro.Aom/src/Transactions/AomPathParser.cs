/*
 * Static helpers for dotted object paths whose steps may be Item(n) index relations or Item("key")
 * key relations. ConvertToPatternPath replaces every relation value with a wildcard. SplitPath
 * turns a path into a list in which each relation becomes an Item entry followed by its value, and
 * JoinPath rebuilds a path from such a list. DetermineMostGenericPath uses SplitPath, so quoted
 * keys holding dots stay whole while it finds the leading steps two paths share.
 */
using System;
using System.Collections.Generic;

namespace ValroTro.Aom.Transactions
{
	public class AomPathParser
	{
		/// <summary>
		/// Walks the path one step per loop pass, appending each step or its wildcard form with a
		/// dot between steps; for example Servers.Item(3).Item("a.b").Name becomes
		/// Servers.Item(*).Item("*").Name. An empty path returns an empty string.
		/// </summary>
		public static string ConvertToPatternPath(string path)
		{
			if (path =="")
			{
				return "";
			}

			string currentPath = path;
			string patternPath = "";

			// Change All relations to wildcards
			for (;;)
			{
				string[] pathComponents = currentPath.Split(new char[] {'.'});

				if (pathComponents.Length == 0)
				{
					break;
				}
				else
				{
					if (pathComponents[0].Length > 5 && pathComponents[0].Substring(0, 5) == "Item(")
					{
						// A sixth character other than a quote marks an index relation, which
						// holds no dot, so dropping the first split piece removes the whole
						// relation.
						if (pathComponents[0][5] != '\"')
						{
							// Nodeid relation

							patternPath += "Item(*)";
							// Break up the path for the next iteration
							currentPath = string.Join(".", pathComponents, 1, pathComponents.Length - 1);
						}
						else
						{
							// Key relation.
							int iCloseP = 0;
							int length = currentPath.Length;

							// A key may contain dots, so the relation's end is found from the
							// first quote-and-parenthesis in the remaining path, not from the
							// split piece. For Item("a.b").Name the match is at 9; adding 2 gives
							// 11, and the increment below skips that dot to reach 12, leaving
							// Name.
							iCloseP = currentPath.IndexOf("\")");
							iCloseP += 2;
							patternPath += "Item(\"*\")";

							if (iCloseP >= length)
							{
								currentPath = "";
							}
							else
							{
								iCloseP ++;

								if (iCloseP >= length)
								{
									currentPath = "";
								}
								else
								{
									currentPath = currentPath.Substring(iCloseP, length - iCloseP);
								}
							}
						}
					}
					else
					{
						patternPath += pathComponents[0];
						// Break up the path for the next iteration
						currentPath = string.Join(".", pathComponents, 1, pathComponents.Length - 1);
					}

					if (currentPath == "")
					{
						break;
					}

					patternPath += ".";
				}
			}

			return patternPath;
		}


		/// <summary>
		/// Compares plain dot-split pieces with exact, case-sensitive equality, so dots inside
		/// quoted keys also split; A.B.C and A.B.D give A.B, and paths differing in the first piece
		/// give an empty string.
		/// </summary>
		public static string DetermineMostGenericPatternPath(string firstPath, string secondPath)
		{
			string[] firstPathComponents = firstPath.Split(new char[] {'.'});
			string[] secondPathComponents = secondPath.Split(new char[] {'.'});

			string theResult = "";

			for (int i = 0; i < firstPathComponents.Length; ++i)
			{
				// Exhausted shortest path components
				if (i == secondPathComponents.Length)
				{
					return theResult;
				}

				if (firstPathComponents[i] != secondPathComponents[i])
				{
					return theResult;
				}

				if (theResult.Length > 0)
				{
					theResult += ".";
				}

				theResult += firstPathComponents[i];
			}

			// If we get here, the result is the shortest path.
			return theResult;
		}

		/// <summary>
		/// The list is always replaced and stays empty for an empty path; A.Item(7).Item("k").B
		/// yields A, Item, 7, Item, "k", B.
		/// </summary>
		public static void SplitPath(string path, out List<string> pathComponents)
		{
			pathComponents = new List<string>();

			if (path == "")
			{
				return;
			}

			string currentPath = path;

			do
			{
				string[] innerPathComponents = currentPath.Split(new char[] {'.'});

				if (innerPathComponents.Length == 0)
				{
					return;
				}
				else
				{
					if (innerPathComponents[0].Length > 5 && innerPathComponents[0].Substring(0, 5) == "Item(")
					{
						if (innerPathComponents[0][5] != '\"')
						{
							// Nodeid relation
							
							pathComponents.Add("Item");
							// Takes the text from index 5 up to the first closing parenthesis, so
							// Item(7) yields 7.
							pathComponents.Add(innerPathComponents[0].Substring(5, innerPathComponents[0].IndexOf(")") - 5));
							
							// Break up the path for the next iteration
							currentPath = string.Join(".", innerPathComponents, 1, innerPathComponents.Length - 1);
						}
						else
						{
							// Key relation.
							int iPrev = 0;
							int iCloseP = 0;
							string keyValue;

							iPrev = currentPath.IndexOf("\"");
							iCloseP = currentPath.IndexOf("\")");

							// Cuts from the first quote through the closing quote, so both quotes
							// stay in the value; for Item("k") this is Substring(5, 3).
							keyValue = currentPath.Substring(iPrev, iCloseP - iPrev + 1);

							// now break up the path for the next iteration

							iCloseP = currentPath.IndexOf("\")");
							iCloseP += 2;
							int length = currentPath.Length;

							if (iCloseP >= length)
							{
								currentPath = "";
							}
							else
							{
								iCloseP ++;

								if (iCloseP >= length)
								{
									currentPath = "";
								}
								else
								{
									currentPath = currentPath.Substring(iCloseP, length - iCloseP);
								}
							}

							pathComponents.Add("Item");
							pathComponents.Add(keyValue);
						}
					}
					else
					{
						pathComponents.Add(innerPathComponents[0]);

						// Break up the path for the next iteration
						currentPath = string.Join(".", innerPathComponents, 1, innerPathComponents.Length - 1);
					}
				}
			}
			while (currentPath != "");
		}


		/// <summary>
		/// Reverses SplitPath: an entry equal to Item in any letter case consumes the next entry as
		/// its value, so that entry must exist. Values containing a quote lose all quotes and are
		/// rewrapped as Item("..."), others become Item(...), and the separator goes only between
		/// steps.
		/// </summary>
		public static string JoinPath(List<string> pathComponents, string separator)
		{
			string theResult = "";
			string sepInserter = "";

			for (int i = 0; i < pathComponents.Count; ++i)
			{
				if (pathComponents[i].ToUpper().CompareTo("ITEM") == 0)
				{
					if (pathComponents[i + 1].Contains("\""))
					{
						string keyValue = pathComponents[i + 1].Replace("\"","");

						theResult += sepInserter + "Item(\"" + keyValue + "\")";
					}
					else
					{
						theResult += sepInserter + "Item(" + pathComponents[i + 1] + ")";
					}

					++i;
					sepInserter = separator;
				}
				else
				{
					theResult += (sepInserter + pathComponents[i]);
					sepInserter = separator;
				}
			}

			return theResult;
		}


		/// <summary>
		/// Walks both split lists in step until one runs out or they differ, so A.Item(1).B and
		/// A.Item(1).C give A.Item(1).
		/// </summary>
		public static string DetermineMostGenericPath(string firstPath, string secondPath)
		{
			List<string> firstPathComponents;
			List<string> secondPathComponents;

			SplitPath(firstPath, out firstPathComponents);
			SplitPath(secondPath, out secondPathComponents);

			string theResult = "";

			for (int i = 0; i < firstPathComponents.Count; ++i)
			{
				// Exhausted shortest path components
				if (i == secondPathComponents.Count)
				{
					return theResult;
				}

				if (firstPathComponents[i] != secondPathComponents[i])
				{
					return theResult;
				}

				if (firstPathComponents[i].ToUpper() == "ITEM")
				{
					++i;

					if (i >= firstPathComponents.Count || i >= secondPathComponents.Count)
					{
						return theResult;
					}

					// Relation values are compared ignoring case and the first path's spelling is
					// kept; a key value still carries its quotes, so it comes out as Item("k").
					if (firstPathComponents[i].ToUpper().CompareTo(secondPathComponents[i].ToUpper()) != 0)
					{
						return theResult;
					}

					if (theResult.Length > 0)
					{
						theResult += ".";
					}

					theResult = theResult + "Item(" + firstPathComponents[i] + ")";
				}
				else
				{
					if (theResult.Length > 0)
					{
						theResult += ".";
					}

					theResult += firstPathComponents[i];
				}
			}

			// If we get here, the first path is the smallest which is what we wanted to know.
			return theResult;
		}
	}
}
