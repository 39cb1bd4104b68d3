using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads a comma-separated table from text. Cells are split on commas and rows on line breaks; a
/// cell in double quotes may hold commas and line breaks, and a doubled quote inside it stands for
/// one quote. Blank lines hold no row. Row 0 is the header row as the callers read it, and
/// GetValueAt gives an empty string for a cell past the end of its row.
/// </summary>
public class LTCSVLoader
{
	private List<List<string>> rows = new List<List<string>>();

	public void ReadMultiLine(string text)
	{
		rows = new List<List<string>>();
		if (text == null)
		{
			return;
		}

		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool inQuotes = false;
		// Set when the line holds anything at all, so a blank line gives no row.
		bool lineHasContent = false;

		int start = (text.Length > 0 && text[0] == '\uFEFF') ? 1 : 0;
		for (int i = start; i < text.Length; i++)
		{
			char c = text[i];
			if (inQuotes)
			{
				if (c == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"')
					{
						cell.Append('"');
						i++;
					}
					else
					{
						inQuotes = false;
					}
				}
				else
				{
					cell.Append(c);
				}
			}
			else if (c == '"' && cell.Length == 0)
			{
				inQuotes = true;
				lineHasContent = true;
			}
			else if (c == ',')
			{
				row.Add(cell.ToString());
				cell.Length = 0;
				lineHasContent = true;
			}
			else if (c == '\r' || c == '\n')
			{
				// "\r\n" counts as one line break.
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
				{
					i++;
				}
				if (lineHasContent)
				{
					row.Add(cell.ToString());
					rows.Add(row);
				}
				row = new List<string>();
				cell.Length = 0;
				lineHasContent = false;
			}
			else
			{
				cell.Append(c);
				lineHasContent = true;
			}
		}
		if (lineHasContent)
		{
			row.Add(cell.ToString());
			rows.Add(row);
		}
	}

	/// <summary>
	/// Number of rows, the header included.
	/// </summary>
	public int GetRow()
	{
		return rows.Count;
	}

	/// <summary>
	/// Number of columns of the header row.
	/// </summary>
	public int GetCol()
	{
		return rows.Count > 0 ? rows[0].Count : 0;
	}

	public string GetValueAt(int col, int row)
	{
		if (row < 0 || row >= rows.Count || col < 0 || col >= rows[row].Count)
		{
			return string.Empty;
		}
		return rows[row][col];
	}
}
