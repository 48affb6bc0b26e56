/*
 * Defines the protobuf-net contract for one tile. It holds required integer and fixed-size float
 * fields, optional image bytes and colour code, and two repeated nested lists, enrichments and
 * route points, where each route point holds its own list of connections. Optional members carry
 * DefaultValue attributes, so protobuf-net skips writing them when they equal that default, and a
 * reader that receives nothing gets the same default back. Every type stores unrecognised tags in
 * a lazily created extension object so they survive a read and rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace caldarex.world.entities {
  [Serializable, ProtoContract(Name=@"STileDTO")]
  public class STileDTO : global::ProtoBuf.IExtensible {

    /// <summary>
    /// Null until set, so a tile without an image sends no tag 6 at all.
    /// </summary>
    private byte[] _image = null;
    /// <summary>
    /// Both lists are created with the tile and exposed through getter-only properties, so callers
    /// and the serializer add to these instances instead of assigning new ones. Empty lists write
    /// nothing.
    /// </summary>
    private readonly List<STileDTO.EnrichmentDTO> _enrichment = new List<STileDTO.EnrichmentDTO>();
    private readonly List<STileDTO.RoutePointDTO> _roadpoint = new List<STileDTO.RoutePointDTO>();

    /// <summary>
    /// Tags 1 and 2 are varint integers: a value such as 3 takes one byte, while a negative value
    /// takes ten.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"tx", DataFormat = DataFormat.TwosComplement)]
    public int tx { get; set; }

    [ProtoMember(2, IsRequired = true, Name=@"ty", DataFormat = DataFormat.TwosComplement)]
    public int ty { get; set; }

    /// <summary>
    /// Fixed-size floats always take four bytes each and, being required, are written even when 0.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name=@"x", DataFormat = DataFormat.FixedSize)]
    public float x { get; set; }

    [ProtoMember(4, IsRequired = true, Name=@"y", DataFormat = DataFormat.FixedSize)]
    public float y { get; set; }

    [ProtoMember(5, IsRequired = true, Name=@"z", DataFormat = DataFormat.FixedSize)]
    public float z { get; set; }

    [DefaultValue(null)]
    [ProtoMember(6, IsRequired = false, Name=@"image", DataFormat = DataFormat.Default)]
    public byte[] image {
      get { return _image; }
      set { _image = value; }
    }
    [ProtoMember(7, Name=@"enrichment", DataFormat = DataFormat.Default)]
    public List<STileDTO.EnrichmentDTO> enrichment {
      get { return _enrichment; }
    }

    [ProtoMember(8, Name=@"roadpoint", DataFormat = DataFormat.Default)]
    public List<STileDTO.RoutePointDTO> roadpoint {
      get { return _roadpoint; }
    }

    /// <summary>
    /// A value of 0 is not written, and a reader that finds no tag 9 leaves the field at 0, so 0
    /// cannot be told apart from an absent value.
    /// </summary>
    private int _imageSingleColorCode = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(9, IsRequired = false, Name=@"imageSingleColorCode", DataFormat = DataFormat.TwosComplement)]
    public int imageSingleColorCode {
      get { return _imageSingleColorCode; }
      set { _imageSingleColorCode = value; }
    }
    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

    /// <summary>
    /// Entry in the tile's tag 7 list. Five members are required, while display and rotation are
    /// optional and are left off the wire when they hold their defaults.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EnrichmentDTO")]
    public class EnrichmentDTO : ProtoBuf.IExtensible {
      private string _type;
      [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.Default)]
      public string type {
        get => _type;
        set => _type = value;
      }
      private float _x;
      [ProtoMember(2, IsRequired = true, Name = @"x", DataFormat = DataFormat.FixedSize)]
      public float x {
        get => _x;
        set => _x = value;
      }
      private float _y;
      [ProtoMember(3, IsRequired = true, Name = @"y", DataFormat = DataFormat.FixedSize)]
      public float y {
        get => _y;
        set => _y = value;
      }
      private float _z;
      [ProtoMember(4, IsRequired = true, Name = @"z", DataFormat = DataFormat.FixedSize)]
      public float z {
        get => _z;
        set => _z = value;
      }
      private string _parent;
      [ProtoMember(5, IsRequired = true, Name = @"parent", DataFormat = DataFormat.Default)]
      public string parent {
        get => _parent;
        set => _parent = value;
      }
      /// <summary>
      /// Initialised to match its DefaultValue, so an entry read without tag 6 still returns a
      /// non-null string.
      /// </summary>
      private string _display = "";
      [ProtoMember(6, IsRequired = false, Name = @"display", DataFormat = DataFormat.Default)]
      [DefaultValue("")]
      public string display {
        get => _display;
        set => _display = value;
      }
      /// <summary>
      /// A rotation of 0 is not written, so readers must treat a missing tag 7 as 0.
      /// </summary>
      private float _rotation = default(float);
      [ProtoMember(7, IsRequired = false, Name = @"rotation", DataFormat = DataFormat.FixedSize)]
      [DefaultValue(default(float))]
      public float rotation {
        get => _rotation;
        set => _rotation = value;
      }
      private ProtoBuf.IExtension extensionObject;

      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Entry in the tile's tag 8 list. Its x and z are varint integers, unlike the fixed-size
    /// floats of the same names on the tile and on enrichments, and it carries its own repeated
    /// list of connections.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RoutePointDTO")]
    public class RoutePointDTO : ProtoBuf.IExtensible {
      private int _x;
      [ProtoMember(1, IsRequired = true, Name = @"x", DataFormat = DataFormat.TwosComplement)]
      public int x {
        get => _x;
        set => _x = value;
      }
      private int _z;
      [ProtoMember(2, IsRequired = true, Name = @"z", DataFormat = DataFormat.TwosComplement)]
      public int z {
        get => _z;
        set => _z = value;
      }
      /// <summary>
      /// Getter-only like the other lists, so each connection decoded for this point is appended
      /// here. A point with no connections writes no tag 3.
      /// </summary>
      private readonly List<STileDTO.RouteConnectionDTO> _connection = new List<STileDTO.RouteConnectionDTO>();
      [ProtoMember(3, Name = @"connection", DataFormat = DataFormat.Default)]
      public List<STileDTO.RouteConnectionDTO> connection => _connection;

      private ProtoBuf.IExtension extensionObject;

      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two required varint integers plus two optional strings, which are omitted from the wire when
    /// left at their defaults.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RouteConnectionDTO")]
    public class RouteConnectionDTO : ProtoBuf.IExtensible {
      private int _x;
      [ProtoMember(1, IsRequired = true, Name = @"x", DataFormat = DataFormat.TwosComplement)]
      public int x {
        get => _x;
        set => _x = value;
      }
      private int _z;
      [ProtoMember(2, IsRequired = true, Name = @"z", DataFormat = DataFormat.TwosComplement)]
      public int z {
        get => _z;
        set => _z = value;
      }
      /// <summary>
      /// Both strings start at their DefaultValue, so a connection read without tag 3 or 4 still
      /// returns non-null text.
      /// </summary>
      private string _elemId = "";
      [ProtoMember(3, IsRequired = false, Name = @"elemId", DataFormat = DataFormat.Default)]
      [DefaultValue("")]
      public string elemId {
        get => _elemId;
        set => _elemId = value;
      }
      private string _elemText = "";
      [ProtoMember(4, IsRequired = false, Name = @"elemText", DataFormat = DataFormat.Default)]
      [DefaultValue("")]
      public string elemText {
        get => _elemText;
        set => _elemText = value;
      }
      private ProtoBuf.IExtension extensionObject;

      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
