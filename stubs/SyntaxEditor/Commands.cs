// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Text;

namespace ActiproSoftware.SyntaxEditor.Commands
{
	// An edit command over the lines of the selection (the caret's line without one), undone as one step.
	public abstract class EditCommand
	{
		internal const int TabSize = 4;

		internal abstract string TransformLine(string line, SyntaxLanguage language);

		internal void Execute(SyntaxEditor editor)
		{
			Document document = editor.Document;
			Selection selection = editor.SelectedView.Selection;
			DocumentLineCollection lines = document.Lines;
			int first = lines.IndexAtOffset(selection.FirstOffset), last = lines.IndexAtOffset(selection.FirstOffset + selection.Length);
			if (last > first && lines[last].StartOffset == selection.FirstOffset + selection.Length)
				last--;
			int start = lines[first].StartOffset, end = lines[last].EndOffset;
			string[] parts = document.GetSubstring(start, end - start).Split('\n');
			for (int i = 0; i < parts.Length; i++)
			{
				if (parts[i].Trim().Length > 0)
					parts[i] = TransformLine(parts[i], document.Language);
			}
			string result = string.Join("\n", parts);
			if (result != document.GetSubstring(start, end - start))
				document.ReplaceText(DocumentModificationType.TextInsert, start, end - start, result);
			selection.TextRange = new TextRange(start, start + result.Length);
		}

		internal static string Delimiter(SyntaxLanguage language)
		{
			return language != null ? language.LineCommentDelimiter : null;
		}

		internal static int LeadingWidth(string line, out int count)
		{
			count = 0;
			while (count < line.Length && (line[count] == ' ' || line[count] == '\t'))
				count++;
			return Width(line, count);
		}

		// The display width of the first characters of the text: a tab runs to the next tab stop.
		internal static int Width(string text, int length)
		{
			int width = 0;
			for (int i = 0; i < length && i < text.Length; i++)
				width = text[i] == '\t' ? (width / TabSize + 1) * TabSize : width + 1;
			return width;
		}

		// The text, starting at that display column, with each tab turned into the spaces up to the next tab stop.
		internal static string ExpandTabs(string text, int column)
		{
			StringBuilder result = new StringBuilder();
			foreach (char c in text)
			{
				if (c == '\t')
					result.Append(' ', TabSize - (column + result.Length) % TabSize);
				else
					result.Append(c);
			}
			return result.ToString();
		}
	}

	public class CommentLinesCommand : EditCommand
	{
		internal override string TransformLine(string line, SyntaxLanguage language)
		{
			return Delimiter(language) + line;
		}
	}

	public class UncommentLinesCommand : EditCommand
	{
		internal override string TransformLine(string line, SyntaxLanguage language)
		{
			string delimiter = Delimiter(language);
			int count;
			LeadingWidth(line, out count);
			return delimiter != null && string.CompareOrdinal(line, count, delimiter, 0, delimiter.Length) == 0 ? line.Remove(count, delimiter.Length) : line;
		}
	}

	public class IndentCommand : EditCommand
	{
		internal override string TransformLine(string line, SyntaxLanguage language)
		{
			return "\t" + line;
		}
	}

	public class OutdentCommand : EditCommand
	{
		internal override string TransformLine(string line, SyntaxLanguage language)
		{
			if (line.StartsWith("\t"))
				return line.Substring(1);
			int spaces = 0;
			while (spaces < TabSize && spaces < line.Length && line[spaces] == ' ')
				spaces++;
			return line.Substring(spaces);
		}
	}

	public class ConvertTabsToSpacesCommand : EditCommand
	{
		internal override string TransformLine(string line, SyntaxLanguage language)
		{
			return ExpandTabs(line, 0);
		}
	}

	// Leading blanks become tabs, with spaces for what is left under a tab stop.
	public class ConvertSpacesToTabsCommand : EditCommand
	{
		internal override string TransformLine(string line, SyntaxLanguage language)
		{
			int count;
			int width = LeadingWidth(line, out count);
			return new string('\t', width / TabSize) + new string(' ', width % TabSize) + line.Substring(count);
		}
	}
}
