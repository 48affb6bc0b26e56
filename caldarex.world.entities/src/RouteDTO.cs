/*
 * Defines the protobuf-net wire contract for a route. It has a required header of name, display
 * name and a lat/lon pair, followed by repeated lists of nested navigation points and route
 * stages. Each type stores tags it does not recognise in a lazily created extension object, so
 * those fields survive a read and rewrite. The lists are exposed only through getters, so both the
 * serializer and callers fill them in place.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace caldarex.world.entities {
  [Serializable, ProtoContract(Name=@"RouteDTO")]
  public class RouteDTO : global::ProtoBuf.IExtensible {

    /// <summary>
    /// Created with the object and never replaced. When a message is merged into an existing
    /// instance, protobuf-net appends each decoded point here, adding to any points already
    /// present.
    /// </summary>
    private readonly List<RouteDTO.NavigationPointDTO> _point = new List<RouteDTO.NavigationPointDTO>();
    /// <summary>
    /// An empty list writes no tag 6 bytes, so a route with no stages reads back the same as one
    /// whose stages were never sent.
    /// </summary>
    private readonly List<RouteDTO.RouteStageDTO> _stage = new List<RouteDTO.RouteStageDTO>();

    /// <summary>
    /// Tags 1 to 4 are required, so protobuf-net writes them even when they hold defaults such as
    /// 0.0.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
    public string name { get; set; }

    [ProtoMember(2, IsRequired = true, Name=@"displayName", DataFormat = DataFormat.Default)]
    public string displayName { get; set; }

    [ProtoMember(3, IsRequired = true, Name=@"lat", DataFormat = DataFormat.TwosComplement)]
    public double lat { get; set; }

    [ProtoMember(4, IsRequired = true, Name=@"lon", DataFormat = DataFormat.TwosComplement)]
    public double lon { get; set; }

    /// <summary>
    /// Each point is written as its own length-prefixed tag 5 entry, in list order, and is read
    /// back in that order.
    /// </summary>
    [ProtoMember(5, Name=@"point", DataFormat = DataFormat.Default)]
    public List<RouteDTO.NavigationPointDTO> point => _point;

    [ProtoMember(6, Name=@"stage", DataFormat = DataFormat.Default)]
    public List<RouteDTO.RouteStageDTO> stage => _stage;

    /// <summary>
    /// Holds unknown fields read from the wire and stays null until GetExtensionObject is asked to
    /// create it.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

    /// <summary>
    /// All six members are required, so every point carries an id, the junction flag, three
    /// four-byte floats and the linked string.
    /// </summary>
    [Serializable, ProtoContract(Name = @"NavigationPointDTO")]
    public class NavigationPointDTO : ProtoBuf.IExtensible {
      private int _id;
      /// <summary>
      /// Plain varint: small positive ids take one or two bytes, but a negative id takes ten.
      /// </summary>
      [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
      public int id {
        get => _id;
        set => _id = value;
      }
      private bool _junction;
      [ProtoMember(2, IsRequired = true, Name = @"junction", DataFormat = DataFormat.Default)]
      public bool junction {
        get => _junction;
        set => _junction = value;
      }
      private float _locx;
      [ProtoMember(3, IsRequired = true, Name = @"locx", DataFormat = DataFormat.FixedSize)]
      public float locx {
        get => _locx;
        set => _locx = value;
      }
      private float _locy;
      [ProtoMember(4, IsRequired = true, Name = @"locy", DataFormat = DataFormat.FixedSize)]
      public float locy {
        get => _locy;
        set => _locy = value;
      }
      private float _locz;
      [ProtoMember(5, IsRequired = true, Name = @"locz", DataFormat = DataFormat.FixedSize)]
      public float locz {
        get => _locz;
        set => _locz = value;
      }
      private string _linked;
      [ProtoMember(6, IsRequired = true, Name = @"linked", DataFormat = DataFormat.Default)]
      public string linked {
        get => _linked;
        set => _linked = value;
      }
      private ProtoBuf.IExtension extensionObject;

      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The start and end point ids are plain integers, and nothing here checks them against the ids
    /// in the point list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RouteStageDTO")]
    public class RouteStageDTO : ProtoBuf.IExtensible {
      private int _stageId;
      [ProtoMember(1, IsRequired = true, Name = @"stageId", DataFormat = DataFormat.TwosComplement)]
      public int stageId {
        get => _stageId;
        set => _stageId = value;
      }
      private int _startPointId;
      [ProtoMember(2, IsRequired = true, Name = @"startPointId", DataFormat = DataFormat.TwosComplement)]
      public int startPointId {
        get => _startPointId;
        set => _startPointId = value;
      }
      private int _endPointId;
      [ProtoMember(3, IsRequired = true, Name = @"endPointId", DataFormat = DataFormat.TwosComplement)]
      public int endPointId {
        get => _endPointId;
        set => _endPointId = value;
      }
      private string _startDisplayName;
      [ProtoMember(4, IsRequired = true, Name = @"startDisplayName", DataFormat = DataFormat.Default)]
      public string startDisplayName {
        get => _startDisplayName;
        set => _startDisplayName = value;
      }
      private string _targetDisplayName;
      [ProtoMember(5, IsRequired = true, Name = @"targetDisplayName", DataFormat = DataFormat.Default)]
      public string targetDisplayName {
        get => _targetDisplayName;
        set => _targetDisplayName = value;
      }
      private ProtoBuf.IExtension extensionObject;

      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
