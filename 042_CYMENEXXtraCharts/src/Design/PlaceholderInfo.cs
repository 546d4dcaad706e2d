namespace CYMENEX.XtraCharts.Design {
	using System;

	/// <summary>
	/// Provides information about a single placeholder in a string.
	/// </summary>
	internal struct PlaceholderInfo {
		/// <summary>
		/// A default-constructed instance skips the constructor, so its strings, including Format,
		/// are null.
		/// </summary>
		private readonly int placeholderStart;
		private readonly int placeholderLength;
		private readonly int placeholderEnd;
		private readonly string placeholder;
		private readonly string placeholderWithFormat;
		private readonly string format;

		/// <summary>
		/// Gets the zero-based placeholder start index in the string.
		/// </summary>
		/// <value>The zero-based placeholder start index.</value>
		public int PlaceholderStart { 
			get { return this.placeholderStart; }
		}

		/// <summary>
		/// Gets the placeholder length.
		/// </summary>
		/// <value>The placeholder length.</value>
		public int PlaceholderLength { 
			get { return this.placeholderLength; }
		}

		/// <summary>
		/// Gets the zero-based index just past the last string character in the placeholder.
		/// </summary>
		/// <value>The end index.</value>
		public int PlaceholderEnd { 
			get { return this.placeholderEnd; }
		}

		/// <summary>
		/// Gets the placeholder.
		/// </summary>
		/// <value>The placeholder text.</value>
		public string Placeholder {
			get { return this.placeholder; }
		}

		/// <summary>
		/// Gets the placeholder with format.
		/// </summary>
		/// <value>The placeholder text with format in case <see cref="Format"/> is
		/// specified.
		/// </value>
		public string PlaceholderWithFormat { 
			get { return this.placeholderWithFormat; }
		}

		/// <summary>
		/// Gets the format of the placeholder.
		/// </summary>
		/// <value>The placeholder format.</value>
		public string Format {
			get { return this.format; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PlaceholderInfo"/> structure.
		/// </summary>
		/// <param name="placeholderStart">The zero-based placeholder start index in the string.</param>
		/// <param name="placeholderLength">The placeholder length.</param>
		/// <param name="placeholder">The placeholder without the format.</param>
		/// <param name="placeholderWithFormat">The placeholder with format.</param>
		public PlaceholderInfo(int placeholderStart, int placeholderLength,
			string placeholder, string placeholderWithFormat) {
			this.placeholderStart = placeholderStart;
			this.placeholderLength = placeholderLength;
			this.placeholder = placeholder;
			this.placeholderWithFormat = placeholderWithFormat;
			// The end is exclusive: start 5 and length 3 give end 8. It is not checked against the
			// string's length.
			this.placeholderEnd = placeholderStart + placeholderLength;
			// Starts empty, so Format is empty rather than null when there is no colon.
			this.format = string.Empty;
			// Only the first colon splits off the format, so any later colons stay in it: "A:B:C"
			// gives the format "B:C". A null placeholderWithFormat throws here.
			int pos = placeholderWithFormat.IndexOf(':');
			if(pos >= 0)
				this.format = placeholderWithFormat.Substring(pos + 1);
		}
	}
}
