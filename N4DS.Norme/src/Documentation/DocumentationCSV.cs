using System.Collections.Generic;

namespace N4DS.Norme.Documentation
{
    /// <summary>
    /// The documentation index of a norme, a ';' CSV: its title row gives the cahier's PDF file
    /// (relative to the CSV) and the fill guide's base URL; each other row gives a code, its page
    /// in the cahier and its URL relative to the fill guide's.
    /// </summary>
    public class DocumentationCSV
    {
        public class TitleLine
        {
            public string Cahier { get; set; }
            public string FillGuide { get; set; }
        }

        public class Line
        {
            public string Code { get; set; }
            public string Cahier { get; set; }
            public string FillGuide { get; set; }
        }

        public DocumentationCSV(string csvPath) {
            Path = csvPath;
            var lines = new List<Line>();
            foreach (string text in System.IO.File.ReadAllLines(csvPath, System.Text.Encoding.UTF8)) {
                if (string.IsNullOrWhiteSpace(text))
                    continue;
                string[] cells = text.Split(';');
                string Cell(int i) => i < cells.Length ? cells[i].Trim() : string.Empty;
                if (Title == null)
                    Title = new TitleLine { Cahier = Cell(0), FillGuide = Cell(1) };
                else
                    lines.Add(new Line { Code = Cell(0), Cahier = Cell(1), FillGuide = Cell(2) });
            }
            Lines = lines;
        }

        public string Path { get; private set; }

        public TitleLine Title { get; private set; }

        public IEnumerable<Line> Lines { get; private set; }
    }
}
