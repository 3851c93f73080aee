/*
 * Maps a dBASE field type to the shared encoder instance for that type.
 */
using System;

namespace Talvano.dBASE.NET.Encoders;

internal class EncoderFactory {
	/// <summary>
	/// Each of the ten listed types returns a static Instance, so DbfFieldType.Memo gives
	/// MemoEncoder.Instance; any other value throws an ArgumentException that names the type.
	/// </summary>
	public static IEncoder GetEncoder(DbfFieldType type) => type switch {
		DbfFieldType.Character => CharacterEncoder.Instance,
		DbfFieldType.Currency => CurrencyEncoder.Instance,
		DbfFieldType.Date => DateEncoder.Instance,
		DbfFieldType.DateTime => DateTimeEncoder.Instance,
		DbfFieldType.Float => FloatEncoder.Instance,
		DbfFieldType.Integer => IntegerEncoder.Instance,
		DbfFieldType.Logical => LogicalEncoder.Instance,
		DbfFieldType.Memo => MemoEncoder.Instance,
		DbfFieldType.NullFlags => NullFlagsEncoder.Instance,
		DbfFieldType.Numeric => NumericEncoder.Instance,
		_ => throw new ArgumentException("No encoder found for dBASE type " + type)
	};
}
