/*
 * Bundles one route, under required tag 2, with the tiles sent alongside it as repeated tag 1
 * entries, all in a single protobuf message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace caldarex.world.entities {
  [Serializable, ProtoContract(Name=@"RoutePackageDTO")]
  public class RoutePackageDTO : global::ProtoBuf.IExtensible {

    /// <summary>
    /// Never null, and an empty tile list writes nothing.
    /// </summary>
    private readonly List<STileDTO> _stile = new List<STileDTO>();
    [ProtoMember(1, Name=@"stile", DataFormat = DataFormat.Default)]
    public List<STileDTO> stile => _stile;

    private RouteDTO _route;
    [ProtoMember(2, IsRequired = true, Name=@"route", DataFormat = DataFormat.Default)]
    public RouteDTO route {
      get => _route;
      set => _route = value;
    }

    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
