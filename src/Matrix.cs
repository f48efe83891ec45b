/*
 * A map's floor plan: Data[row, column] is 1 for a floor square and 0 for a wall.
 * Text form: the rows from top to bottom, separated by '|', each a string of 0/1 digits,
 * e.g. "111|010|011" (3 columns, 3 rows).
 */
public class Matrix
{
    private Matrix(int[,] data)
    {
        Data = data;
        Height = data.GetLength(0);
        Width = data.GetLength(1);
    }

    public int Width { get; private set; }
    public int Height { get; private set; }
    public int[,] Data { get; private set; }

    public static Matrix Parse(string str)
    {
        string[] rows = str.Trim().Split('|');
        int width = rows[0].Trim().Length;
        int[,] data = new int[rows.Length, width];
        for (int row = 0; row < rows.Length; row++)
        {
            string line = rows[row].Trim();
            for (int column = 0; column < width; column++)
            {
                data[row, column] = line[column] - '0';
            }
        }
        return new Matrix(data);
    }
}
