namespace xLab {
	public class OeRowCol {
		public OeRowCol() {
		}

		public const int OeCols = 7; // OE has Row and Col, there are 7 Cols to OE, the inner loop
		public const string OePlaceHolderChar = "!";

		/// <summary>
		/// Rows and columns are 1-based, order 0-based: row 2, col 3 gives 9.
		/// </summary>
		public static int FromRC (int nRow, int nCol) {
			return ((nRow -1) * OeCols) + nCol - 1;
		}

		public static void FromOrder (int order, out int row, out int col) {
			row = order / OeCols; 
			col = order - row*OeCols+1;
			row = row + 1;

		}

	}
}
