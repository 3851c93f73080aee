/*
 * Keeps a dBASE table in memory as field descriptors plus records of untyped values, and maps
 * records to and from entity classes through their DbfField attributes. Read takes the header,
 * then the descriptors up to the 0x0D terminator, then the records, decoding each cell with its
 * field type's encoder; Write emits the same layout. Entity mapping matches columns by name
 * against the current Fields, so the fields must exist before entities go in or come out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace Talvano.dBASE.NET
{
	/// <summary>
	/// A dBASE III / FoxPro table in memory: its fields and records, read from and written to a
	/// .dbf file; memo text comes from the .fpt or .dbt file beside it.
	/// </summary>
	public class Dbf
	{
		private readonly Encoding _encoding;
		/// <summary>
		/// A memo-less dBASE III header, so a table built in code can be written without calling
		/// Read.
		/// </summary>
		private DbfHeader _header = DbfHeader.CreateHeader(DbfVersion.FoxBaseDBase3NoMemo);

		public List<DbfField> Fields { get; } = new List<DbfField>();
		public List<DbfRecord> Records { get; } = new List<DbfRecord>();

		public Dbf(Encoding encoding)
		{
			_encoding = encoding;
		}

		public void Read(string path)
		{
			using var stream = File.OpenRead(path);
			using var reader = new BinaryReader(stream);
			_header = DbfHeader.CreateHeader(DbfVersion.Unknown);
			_header.Read(reader);

			Fields.Clear();
			// Descriptors are 32 bytes each. The loop ends at the 0x0D terminator, or once a
			// further descriptor would not end before the header length; the seek below un-reads
			// the peeked byte.
			while (stream.Position + 32 < _header.HeaderLength && reader.ReadByte() != 0x0D)
			{
				stream.Seek(-1, SeekOrigin.Current);
				Fields.Add(new DbfField(reader, _encoding));
			}

			// Without a memo field no memo file is opened, and memo cells would then decode to
			// null.
			var memo = Fields.Any(f => f.Type == DbfFieldType.Memo) ? OpenMemo(path) : null;

			stream.Seek(_header.HeaderLength, SeekOrigin.Begin);
			Records.Clear();
			// Stops after NumRecords rows, or when less than one record's length remains, so a
			// truncated file gives fewer records instead of an exception.
			for (var i = 0; i < _header.NumRecords && stream.Length - stream.Position >= _header.RecordLength; i++)
				Records.Add(new DbfRecord(reader, Fields, memo, _encoding));
		}

		private static DbfMemo OpenMemo(string path)
		{
			var dir = Path.GetDirectoryName(Path.GetFullPath(path));
			var name = Path.GetFileNameWithoutExtension(path);
			var memoPath = Directory.EnumerateFiles(dir).FirstOrDefault(f =>
				Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase) &&
				(Path.GetExtension(f).Equals(".fpt", StringComparison.OrdinalIgnoreCase) ||
				 Path.GetExtension(f).Equals(".dbt", StringComparison.OrdinalIgnoreCase)));
			return memoPath == null ? null : new DbfMemo(memoPath);
		}

		public void Write(string path, DbfVersion version = DbfVersion.Unknown)
		{
			// An explicit version wins. Otherwise a table without memo fields is marked
			// FoxBaseDBase3NoMemo, and one with memo fields keeps its header version.
			if (version != DbfVersion.Unknown)
				_header.Version = version;
			else if (!Fields.Any(f => f.Type == DbfFieldType.Memo))
				_header.Version = DbfVersion.FoxBaseDBase3NoMemo;

			using var stream = File.Create(path);
			using var writer = new BinaryWriter(stream);
			_header.Write(writer, Fields, Records);
			foreach (var field in Fields)
				field.Write(writer, _encoding);
			writer.Write((byte)0x0D);
			foreach (var record in Records)
				record.Write(writer, _encoding);
			writer.Write((byte)0x1A);
		}

		/// <summary>
		/// Adds a record holding the entity's values in the columns its DbfField attributes name.
		/// </summary>
		public DbfRecord CreateRecord<T>(T entity) where T : IDbfBaseEntity
		{
			// The record is appended before it is filled; columns without a mapped property stay
			// null.
			var record = new DbfRecord(Fields);
			Records.Add(record);
			record.IsDeleted = entity.IsDeleted;
			foreach (var (property, index) in MapProperties(typeof(T)))
				record.Data[index] = property.GetValue(entity);
			return record;
		}

		public void AddEntities<T>(IEnumerable<T> entities) where T : IDbfBaseEntity
		{
			foreach (var entity in entities)
				CreateRecord(entity);
		}

		/// <summary>
		/// Returns a materialised list: each call makes new entities, but one list's items keep
		/// their identity.
		/// </summary>
		public List<T> GetEntities<T>() where T : IDbfBaseEntity, new()
		{
			// The column map is built once for all records; a null cell leaves the property at its
			// default instead of being converted.
			var map = MapProperties(typeof(T)).ToList();
			return Records.Select(record =>
			{
				var entity = new T { IsDeleted = record.IsDeleted };
				foreach (var (property, index) in map)
				{
					var value = record.Data[index];
					if (value != null)
						property.SetValue(entity, ConvertValue(value, property.PropertyType));
				}
				return entity;
			}).ToList();
		}

		public Task<List<T>> GetEntitiesAsync<T>() where T : IDbfBaseEntity, new()
		{
			return Task.Run(GetEntities<T>);
		}

		private IEnumerable<(PropertyInfo Property, int Index)> MapProperties(Type type)
		{
			return type.GetProperties()
				.Select(p => (Property: p, Attribute: p.GetCustomAttribute<DbfFieldAttribute>()))
				.Where(p => p.Attribute != null)
				.Select(p => (p.Property, Index: Fields.FindIndex(f => f.Name.Equals(p.Attribute.Name, StringComparison.OrdinalIgnoreCase))))
				.Where(p => p.Index >= 0);
		}

		private static object ConvertValue(object value, Type target)
		{
			target = Nullable.GetUnderlyingType(target) ?? target;
			if (target.IsInstanceOfType(value))
				return value;
			return target == typeof(string)
				? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)
				: Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
