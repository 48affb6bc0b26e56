/*
 * Converts a tree of route and tile data objects to and from the protocol buffer wire format
 * through a hand-written protobuf-net TypeModel. The library calls GetKeyImpl to turn a type into
 * its position in knownTypes, then passes that key to Serialize or Deserialize, whose switches
 * dispatch to one Write and one Read overload per type. RoutePackageDTO sits at the top: its tiles
 * and its route are written as length-delimited sub-messages by recursive calls into the nested
 * types' Write overloads, and Read mirrors this by opening a sub-item and recursing. Unknown
 * fields met while reading are kept on the object as extension data and written out again after
 * the known fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using caldarex.world.entities;

public sealed class WorldProtosSerializer : TypeModel
{
    /// <summary>
    /// The position of each type in this array is its key, 0 through 7. The case labels in
    /// Serialize and Deserialize are written against these same positions, so inserting, removing
    /// or reordering an entry here requires renumbering both switches to match, or values will be
    /// cast to the wrong type.
    /// </summary>
    private static readonly Type[] knownTypes = new Type[] {
typeof(caldarex.world.entities.RouteDTO),
typeof(caldarex.world.entities.RouteDTO.NavigationPointDTO),
typeof(caldarex.world.entities.RouteDTO.RouteStageDTO),
typeof(caldarex.world.entities.RoutePackageDTO),
typeof(caldarex.world.entities.STileDTO),
typeof(caldarex.world.entities.STileDTO.EnrichmentDTO),
typeof(caldarex.world.entities.STileDTO.RouteConnectionDTO),
typeof(caldarex.world.entities.STileDTO.RoutePointDTO),
};

/// <summary>
/// Writes the route's fields in field-number order. name and displayName are skipped when null,
/// while lat and lon are always written, even when 0.0, each as a one-byte tag plus eight bytes;
/// for field 3 the tag is (3 &lt;&lt; 3) | 1 = 25, so lat costs 9 bytes whatever its value.
/// </summary>
private static void Write(caldarex.world.entities.RouteDTO obj, ProtoWriter dest) {
Type expected = typeof(caldarex.world.entities.RouteDTO);
// Only the exact runtime type is accepted. An instance of a subclass makes ThrowUnexpectedSubtype
// raise an exception instead of being written with only the base fields.
if(!ReferenceEquals(obj.GetType(), expected)) {
  TypeModel.ThrowUnexpectedSubtype(expected, obj.GetType());
}
{
 string val = obj.name;
if(val != null) {
  ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
  ProtoWriter.WriteString(val, dest);
}
}
{
 string val = obj.displayName;
if(val != null) {
  ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
  ProtoWriter.WriteString(val, dest);
}
}
  ProtoWriter.WriteFieldHeader(3, WireType.Fixed64, dest);
  ProtoWriter.WriteDouble(obj.lat, dest);
  ProtoWriter.WriteFieldHeader(4, WireType.Fixed64, dest);
  ProtoWriter.WriteDouble(obj.lon, dest);
{
 // Each element gets its own field-5 header rather than one packed block, and
 // StartSubItem/EndSubItem wrap the nested Write so the element is prefixed with its byte length.
 // A null list and an empty list both write no bytes, so a reader cannot tell them apart.
 System.Collections.Generic.List<caldarex.world.entities.RouteDTO.NavigationPointDTO> list = obj.point;
if(list != null) {
 using (System.Collections.Generic.List<caldarex.world.entities.RouteDTO.NavigationPointDTO>.Enumerator e = list.GetEnumerator()) {
    while(e.MoveNext()) {
      ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
      SubItemToken token = ProtoWriter.StartSubItem(e.Current, dest);
      Write(e.Current, dest);
      ProtoWriter.EndSubItem(token, dest);
    }
 }
}
}
{
 // Stages follow the same pattern as points, one length-prefixed field-6 entry per element,
 // written in list order.
 System.Collections.Generic.List<caldarex.world.entities.RouteDTO.RouteStageDTO> list = obj.stage;
if(list != null) {
 using (System.Collections.Generic.List<caldarex.world.entities.RouteDTO.RouteStageDTO>.Enumerator e = list.GetEnumerator()) {
    while(e.MoveNext()) {
      ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
      SubItemToken token = ProtoWriter.StartSubItem(e.Current, dest);
      Write(e.Current, dest);
      ProtoWriter.EndSubItem(token, dest);
    }
 }
}
}
  // Re-emits the fields captured by Read's default case, so unknown fields survive a
  // read-then-write round trip; they are placed after all known fields.
  ProtoWriter.AppendExtensionData(obj, dest);
}

/// <summary>
/// Reads field headers until ReadFieldHeader returns 0, which happens at the end of the enclosing
/// sub-item or of the stream. The object is created lazily on the first field and registered with
/// NoteObject; when the caller passes an existing instance it is updated in place instead. Fields
/// may arrive in any order, and a later occurrence of a scalar field overwrites an earlier one.
/// </summary>
private static caldarex.world.entities.RouteDTO Read(caldarex.world.entities.RouteDTO obj, ProtoReader source) {
  int num;
  while((num = source.ReadFieldHeader()) > 0) {
    switch(num) {
    case 1:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 string val = source.ReadString();
if(val != null) { obj.name = val; }
}
      break;
    case 2:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 string val = source.ReadString();
if(val != null) { obj.displayName = val; }
}
      break;
    case 3:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 double val = source.ReadDouble();
obj.lat = val;
}
      break;
    case 4:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 double val = source.ReadDouble();
obj.lon = val;
}
      break;
    case 5:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 System.Collections.Generic.List<caldarex.world.entities.RouteDTO.NavigationPointDTO> list = obj.point;
if(list == null) {
  list = new System.Collections.Generic.List<caldarex.world.entities.RouteDTO.NavigationPointDTO>();
}
      // The current field number is saved so TryReadFieldHeader consumes further headers only
      // while they repeat it. Five consecutive field-5 entries are read here in one pass; the
      // first header with a different number is left for the outer while loop to handle.
      int fieldNumber = source.FieldNumber;
      do {
        SubItemToken token = ProtoReader.StartSubItem(source);
        // Casting null to NavigationPointDTO selects that Read overload and makes it build a fresh
        // element for each entry rather than merging into an old one.
        list.Add(Read((caldarex.world.entities.RouteDTO.NavigationPointDTO)null, source));
        ProtoReader.EndSubItem(token, source);
      } while (source.TryReadFieldHeader(fieldNumber));
      break;
}
    case 6:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 System.Collections.Generic.List<caldarex.world.entities.RouteDTO.RouteStageDTO> list = obj.stage;
if(list == null) {
  list = new System.Collections.Generic.List<caldarex.world.entities.RouteDTO.RouteStageDTO>();
}
      int fieldNumber = source.FieldNumber;
      do {
        SubItemToken token = ProtoReader.StartSubItem(source);
        list.Add(Read((caldarex.world.entities.RouteDTO.RouteStageDTO)null, source));
        ProtoReader.EndSubItem(token, source);
      } while (source.TryReadFieldHeader(fieldNumber));
      break;
}
    // Any field number without a case, for example 7 in a route, is handed to AppendExtensionData
    // so that Write can output it again unchanged.
    default:
      if(ReferenceEquals(obj, null)) {
        obj = new caldarex.world.entities.RouteDTO();
        ProtoReader.NoteObject(obj, source);
      }
      source.AppendExtensionData(obj);
      break;
    }
  }
  // An empty message, or a zero-length sub-item, yields no headers at all, so this fallback still
  // produces a new object; as a result this Read never returns null.
  if(ReferenceEquals(obj, null)) {
    obj = new caldarex.world.entities.RouteDTO();
    ProtoReader.NoteObject(obj, source);
  }
  return obj;
}

/// <summary>
/// Every numeric field is written unconditionally, including zeros and false: id and junction as
/// varints, the three coordinates as four-byte floats. Only linked is left out when null. A varint
/// id of 1 takes one byte, while a negative id such as -1 is sign-extended to ten bytes.
/// </summary>
private static void Write(caldarex.world.entities.RouteDTO.NavigationPointDTO obj, ProtoWriter dest) {
Type expected = typeof(caldarex.world.entities.RouteDTO.NavigationPointDTO);
if(!ReferenceEquals(obj.GetType(), expected)) {
  TypeModel.ThrowUnexpectedSubtype(expected, obj.GetType());
}
  ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
  ProtoWriter.WriteInt32(obj.id, dest);
  ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
  ProtoWriter.WriteBoolean(obj.junction, dest);
  ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
  ProtoWriter.WriteSingle(obj.locx, dest);
  ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
  ProtoWriter.WriteSingle(obj.locy, dest);
  ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, dest);
  ProtoWriter.WriteSingle(obj.locz, dest);
{
 string val = obj.linked;
if(val != null) {
  ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
  ProtoWriter.WriteString(val, dest);
}
}
  ProtoWriter.AppendExtensionData(obj, dest);
}

/// <summary>
/// Mirrors the point writer field by field; a field missing from the input leaves its member at
/// whatever a new NavigationPointDTO starts with, or untouched on a passed-in instance.
/// </summary>
private static caldarex.world.entities.RouteDTO.NavigationPointDTO Read(caldarex.world.entities.RouteDTO.NavigationPointDTO obj, ProtoReader source) {
  int num;
  while((num = source.ReadFieldHeader()) > 0) {
    switch(num) {
    case 1:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO.NavigationPointDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 int val = source.ReadInt32();
obj.id = val;
}
      break;
    case 2:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO.NavigationPointDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 bool val = source.ReadBoolean();
obj.junction = val;
}
      break;
    case 3:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO.NavigationPointDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 float val = source.ReadSingle();
obj.locx = val;
}
      break;
    case 4:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO.NavigationPointDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 float val = source.ReadSingle();
obj.locy = val;
}
      break;
    case 5:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO.NavigationPointDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 float val = source.ReadSingle();
obj.locz = val;
}
      break;
    case 6:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO.NavigationPointDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 string val = source.ReadString();
if(val != null) { obj.linked = val; }
}
      break;
    default:
      if(ReferenceEquals(obj, null)) {
        obj = new caldarex.world.entities.RouteDTO.NavigationPointDTO();
        ProtoReader.NoteObject(obj, source);
      }
      source.AppendExtensionData(obj);
      break;
    }
  }
  if(ReferenceEquals(obj, null)) {
    obj = new caldarex.world.entities.RouteDTO.NavigationPointDTO();
    ProtoReader.NoteObject(obj, source);
  }
  return obj;
}

/// <summary>
/// The three ids are always written as varints; with stageId 3, startPointId 0 and endPointId 7,
/// each is a one-byte tag plus a one-byte value, so they take 6 bytes together. Both display names
/// are omitted when null.
/// </summary>
private static void Write(caldarex.world.entities.RouteDTO.RouteStageDTO obj, ProtoWriter dest) {
Type expected = typeof(caldarex.world.entities.RouteDTO.RouteStageDTO);
if(!ReferenceEquals(obj.GetType(), expected)) {
  TypeModel.ThrowUnexpectedSubtype(expected, obj.GetType());
}
  ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
  ProtoWriter.WriteInt32(obj.stageId, dest);
  ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
  ProtoWriter.WriteInt32(obj.startPointId, dest);
  ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
  ProtoWriter.WriteInt32(obj.endPointId, dest);
{
 string val = obj.startDisplayName;
if(val != null) {
  ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
  ProtoWriter.WriteString(val, dest);
}
}
{
 string val = obj.targetDisplayName;
if(val != null) {
  ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
  ProtoWriter.WriteString(val, dest);
}
}
  ProtoWriter.AppendExtensionData(obj, dest);
}

/// <summary>
/// Reads a stage using the same lazy-create and extension-data handling as the other Read
/// overloads; fields 4 and 5 are assigned only when ReadString yields a non-null value.
/// </summary>
private static caldarex.world.entities.RouteDTO.RouteStageDTO Read(caldarex.world.entities.RouteDTO.RouteStageDTO obj, ProtoReader source) {
  int num;
  while((num = source.ReadFieldHeader()) > 0) {
    switch(num) {
    case 1:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO.RouteStageDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 int val = source.ReadInt32();
obj.stageId = val;
}
      break;
    case 2:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO.RouteStageDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 int val = source.ReadInt32();
obj.startPointId = val;
}
      break;
    case 3:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO.RouteStageDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 int val = source.ReadInt32();
obj.endPointId = val;
}
      break;
    case 4:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO.RouteStageDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 string val = source.ReadString();
if(val != null) { obj.startDisplayName = val; }
}
      break;
    case 5:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RouteDTO.RouteStageDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 string val = source.ReadString();
if(val != null) { obj.targetDisplayName = val; }
}
      break;
    default:
      if(ReferenceEquals(obj, null)) {
        obj = new caldarex.world.entities.RouteDTO.RouteStageDTO();
        ProtoReader.NoteObject(obj, source);
      }
      source.AppendExtensionData(obj);
      break;
    }
  }
  if(ReferenceEquals(obj, null)) {
    obj = new caldarex.world.entities.RouteDTO.RouteStageDTO();
    ProtoReader.NoteObject(obj, source);
  }
  return obj;
}

/// <summary>
/// Writes the package's tiles first, one length-prefixed field-1 entry per tile, then the route as
/// field 2. A null route writes nothing, and reading such a package leaves route as a new
/// RoutePackageDTO starts it.
/// </summary>
private static void Write(caldarex.world.entities.RoutePackageDTO obj, ProtoWriter dest) {
Type expected = typeof(caldarex.world.entities.RoutePackageDTO);
if(!ReferenceEquals(obj.GetType(), expected)) {
  TypeModel.ThrowUnexpectedSubtype(expected, obj.GetType());
}
{
 System.Collections.Generic.List<caldarex.world.entities.STileDTO> list = obj.stile;
if(list != null) {
 using (System.Collections.Generic.List<caldarex.world.entities.STileDTO>.Enumerator e = list.GetEnumerator()) {
    while(e.MoveNext()) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
      SubItemToken token = ProtoWriter.StartSubItem(e.Current, dest);
      Write(e.Current, dest);
      ProtoWriter.EndSubItem(token, dest);
    }
 }
}
}
{
 caldarex.world.entities.RouteDTO val = obj.route;
if(val != null) {
  ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
  SubItemToken token = ProtoWriter.StartSubItem(val, dest);
  Write(val, dest);
  ProtoWriter.EndSubItem(token, dest);
}
}
  ProtoWriter.AppendExtensionData(obj, dest);
}

/// <summary>
/// Reads a package; tiles arrive through field 1 in runs handled by TryReadFieldHeader, and the
/// route through field 2.
/// </summary>
private static caldarex.world.entities.RoutePackageDTO Read(caldarex.world.entities.RoutePackageDTO obj, ProtoReader source) {
  int num;
  while((num = source.ReadFieldHeader()) > 0) {
    switch(num) {
    case 1:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RoutePackageDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 System.Collections.Generic.List<caldarex.world.entities.STileDTO> list = obj.stile;
if(list == null) {
  list = new System.Collections.Generic.List<caldarex.world.entities.STileDTO>();
}
      // The tile run is consumed here in one pass; each tile is read inside its own sub-item so
      // that its nested lists stop at the tile's length boundary.
      int fieldNumber = source.FieldNumber;
      do {
        SubItemToken token = ProtoReader.StartSubItem(source);
        list.Add(Read((caldarex.world.entities.STileDTO)null, source));
        ProtoReader.EndSubItem(token, source);
      } while (source.TryReadFieldHeader(fieldNumber));
      break;
}
    case 2:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.RoutePackageDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 // The existing obj.route is handed to Read, so when field 2 appears more than once the later
 // occurrence is merged into the same RouteDTO instead of replacing it. A first occurrence
 // carrying name and lat followed by a second carrying only lon yields one route holding all
 // three.
 caldarex.world.entities.RouteDTO val;
SubItemToken token = ProtoReader.StartSubItem(source);
  val = Read(obj.route, source);
ProtoReader.EndSubItem(token, source);
if(val != null) { obj.route = val; }
}
      break;
    default:
      if(ReferenceEquals(obj, null)) {
        obj = new caldarex.world.entities.RoutePackageDTO();
        ProtoReader.NoteObject(obj, source);
      }
      source.AppendExtensionData(obj);
      break;
    }
  }
  if(ReferenceEquals(obj, null)) {
    obj = new caldarex.world.entities.RoutePackageDTO();
    ProtoReader.NoteObject(obj, source);
  }
  return obj;
}

/// <summary>
/// Tile coordinates tx and ty are always written as varints and x, y, z as four-byte floats. image
/// is written as length-delimited raw bytes when non-null, enrichments and road points as repeated
/// sub-messages, and the color code only when non-zero.
/// </summary>
private static void Write(caldarex.world.entities.STileDTO obj, ProtoWriter dest) {
Type expected = typeof(caldarex.world.entities.STileDTO);
if(!ReferenceEquals(obj.GetType(), expected)) {
  TypeModel.ThrowUnexpectedSubtype(expected, obj.GetType());
}
  ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
  ProtoWriter.WriteInt32(obj.tx, dest);
  ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
  ProtoWriter.WriteInt32(obj.ty, dest);
  ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
  ProtoWriter.WriteSingle(obj.x, dest);
  ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
  ProtoWriter.WriteSingle(obj.y, dest);
  ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, dest);
  ProtoWriter.WriteSingle(obj.z, dest);
{
 byte[] val = obj.image;
if(val != null) {
  ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
  ProtoWriter.WriteBytes(val, dest);
}
}
{
 System.Collections.Generic.List<caldarex.world.entities.STileDTO.EnrichmentDTO> list = obj.enrichment;
if(list != null) {
 using (System.Collections.Generic.List<caldarex.world.entities.STileDTO.EnrichmentDTO>.Enumerator e = list.GetEnumerator()) {
    while(e.MoveNext()) {
      ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
      SubItemToken token = ProtoWriter.StartSubItem(e.Current, dest);
      Write(e.Current, dest);
      ProtoWriter.EndSubItem(token, dest);
    }
 }
}
}
{
 System.Collections.Generic.List<caldarex.world.entities.STileDTO.RoutePointDTO> list = obj.roadpoint;
if(list != null) {
 using (System.Collections.Generic.List<caldarex.world.entities.STileDTO.RoutePointDTO>.Enumerator e = list.GetEnumerator()) {
    while(e.MoveNext()) {
      ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
      SubItemToken token = ProtoWriter.StartSubItem(e.Current, dest);
      Write(e.Current, dest);
      ProtoWriter.EndSubItem(token, dest);
    }
 }
}
}
{
 // A color code of 0 writes no bytes at all. A code of 255 takes the one-byte tag 72, from (9 <<
 // 3) | 0, plus the two varint bytes 0xFF 0x01, three bytes in total.
 int val = obj.imageSingleColorCode;
if(val != 0) {
  ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
  ProtoWriter.WriteInt32(val, dest);
}
}
  ProtoWriter.AppendExtensionData(obj, dest);
}

/// <summary>
/// Reads a tile; fields 7 and 8 each consume their own run of repeated sub-messages, and each
/// element's nested data ends at that element's sub-item boundary.
/// </summary>
private static caldarex.world.entities.STileDTO Read(caldarex.world.entities.STileDTO obj, ProtoReader source) {
  int num;
  while((num = source.ReadFieldHeader()) > 0) {
    switch(num) {
    case 1:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 int val = source.ReadInt32();
obj.tx = val;
}
      break;
    case 2:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 int val = source.ReadInt32();
obj.ty = val;
}
      break;
    case 3:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 float val = source.ReadSingle();
obj.x = val;
}
      break;
    case 4:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 float val = source.ReadSingle();
obj.y = val;
}
      break;
    case 5:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 float val = source.ReadSingle();
obj.z = val;
}
      break;
    case 6:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 byte[] val;
  // AppendBytes adds the received bytes to the end of obj.image, so several field-6 occurrences
  // concatenate into one array; a tile whose image is still null simply gets the received bytes.
  val = ProtoReader.AppendBytes(obj.image, source);
if(val != null) { obj.image = val; }
}
      break;
    case 7:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 System.Collections.Generic.List<caldarex.world.entities.STileDTO.EnrichmentDTO> list = obj.enrichment;
if(list == null) {
  list = new System.Collections.Generic.List<caldarex.world.entities.STileDTO.EnrichmentDTO>();
}
      int fieldNumber = source.FieldNumber;
      do {
        SubItemToken token = ProtoReader.StartSubItem(source);
        list.Add(Read((caldarex.world.entities.STileDTO.EnrichmentDTO)null, source));
        ProtoReader.EndSubItem(token, source);
      } while (source.TryReadFieldHeader(fieldNumber));
      break;
}
    case 8:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 System.Collections.Generic.List<caldarex.world.entities.STileDTO.RoutePointDTO> list = obj.roadpoint;
if(list == null) {
  list = new System.Collections.Generic.List<caldarex.world.entities.STileDTO.RoutePointDTO>();
}
      int fieldNumber = source.FieldNumber;
      do {
        SubItemToken token = ProtoReader.StartSubItem(source);
        list.Add(Read((caldarex.world.entities.STileDTO.RoutePointDTO)null, source));
        ProtoReader.EndSubItem(token, source);
      } while (source.TryReadFieldHeader(fieldNumber));
      break;
}
    case 9:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 int val = source.ReadInt32();
obj.imageSingleColorCode = val;
}
      break;
    default:
      if(ReferenceEquals(obj, null)) {
        obj = new caldarex.world.entities.STileDTO();
        ProtoReader.NoteObject(obj, source);
      }
      source.AppendExtensionData(obj);
      break;
    }
  }
  if(ReferenceEquals(obj, null)) {
    obj = new caldarex.world.entities.STileDTO();
    ProtoReader.NoteObject(obj, source);
  }
  return obj;
}

/// <summary>
/// type and parent are omitted when null, display when null or empty, rotation when zero; x, y and
/// z are always written.
/// </summary>
private static void Write(caldarex.world.entities.STileDTO.EnrichmentDTO obj, ProtoWriter dest) {
Type expected = typeof(caldarex.world.entities.STileDTO.EnrichmentDTO);
if(!ReferenceEquals(obj.GetType(), expected)) {
  TypeModel.ThrowUnexpectedSubtype(expected, obj.GetType());
}
{
 string val = obj.type;
if(val != null) {
  ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
  ProtoWriter.WriteString(val, dest);
}
}
  ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
  ProtoWriter.WriteSingle(obj.x, dest);
  ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
  ProtoWriter.WriteSingle(obj.y, dest);
  ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
  ProtoWriter.WriteSingle(obj.z, dest);
{
 string val = obj.parent;
if(val != null) {
  ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
  ProtoWriter.WriteString(val, dest);
}
}
{
 // Because an empty display is skipped, both null and "" arrive at the reader as a missing field,
 // and the rebuilt object keeps whatever a new EnrichmentDTO starts with.
 string val = obj.display;
if(!string.IsNullOrEmpty(val)) {
  ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
  ProtoWriter.WriteString(val, dest);
}
}
{
 // The comparison with 0 also skips -0.0f, which equals 0, whereas NaN never equals 0 and is
 // therefore written.
 float val = obj.rotation;
if(val != 0) {
  ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
  ProtoWriter.WriteSingle(val, dest);
}
}
  ProtoWriter.AppendExtensionData(obj, dest);
}

/// <summary>
/// Reads an enrichment; rotation and display are set only when their fields are present, which
/// matches the writer leaving them out for zero or empty values.
/// </summary>
private static caldarex.world.entities.STileDTO.EnrichmentDTO Read(caldarex.world.entities.STileDTO.EnrichmentDTO obj, ProtoReader source) {
  int num;
  while((num = source.ReadFieldHeader()) > 0) {
    switch(num) {
    case 1:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.EnrichmentDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 string val = source.ReadString();
if(val != null) { obj.type = val; }
}
      break;
    case 2:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.EnrichmentDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 float val = source.ReadSingle();
obj.x = val;
}
      break;
    case 3:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.EnrichmentDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 float val = source.ReadSingle();
obj.y = val;
}
      break;
    case 4:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.EnrichmentDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 float val = source.ReadSingle();
obj.z = val;
}
      break;
    case 5:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.EnrichmentDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 string val = source.ReadString();
if(val != null) { obj.parent = val; }
}
      break;
    case 6:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.EnrichmentDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 string val = source.ReadString();
if(val != null) { obj.display = val; }
}
      break;
    case 7:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.EnrichmentDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 float val = source.ReadSingle();
obj.rotation = val;
}
      break;
    default:
      if(ReferenceEquals(obj, null)) {
        obj = new caldarex.world.entities.STileDTO.EnrichmentDTO();
        ProtoReader.NoteObject(obj, source);
      }
      source.AppendExtensionData(obj);
      break;
    }
  }
  if(ReferenceEquals(obj, null)) {
    obj = new caldarex.world.entities.STileDTO.EnrichmentDTO();
    ProtoReader.NoteObject(obj, source);
  }
  return obj;
}

/// <summary>
/// Here x and z are integers written as varints, unlike the float coordinates of EnrichmentDTO.
/// elemId and elemText are omitted when null or empty. Within this model a connection is nested
/// only inside RoutePointDTO.connection, though it also has its own key 6.
/// </summary>
private static void Write(caldarex.world.entities.STileDTO.RouteConnectionDTO obj, ProtoWriter dest) {
Type expected = typeof(caldarex.world.entities.STileDTO.RouteConnectionDTO);
if(!ReferenceEquals(obj.GetType(), expected)) {
  TypeModel.ThrowUnexpectedSubtype(expected, obj.GetType());
}
  ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
  ProtoWriter.WriteInt32(obj.x, dest);
  ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
  ProtoWriter.WriteInt32(obj.z, dest);
{
 string val = obj.elemId;
if(!string.IsNullOrEmpty(val)) {
  ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
  ProtoWriter.WriteString(val, dest);
}
}
{
 string val = obj.elemText;
if(!string.IsNullOrEmpty(val)) {
  ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
  ProtoWriter.WriteString(val, dest);
}
}
  ProtoWriter.AppendExtensionData(obj, dest);
}

/// <summary>
/// Reads a connection; a string field present in the input is assigned even when it is empty, since
/// only null is filtered out here.
/// </summary>
private static caldarex.world.entities.STileDTO.RouteConnectionDTO Read(caldarex.world.entities.STileDTO.RouteConnectionDTO obj, ProtoReader source) {
  int num;
  while((num = source.ReadFieldHeader()) > 0) {
    switch(num) {
    case 1:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.RouteConnectionDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 int val = source.ReadInt32();
obj.x = val;
}
      break;
    case 2:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.RouteConnectionDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 int val = source.ReadInt32();
obj.z = val;
}
      break;
    case 3:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.RouteConnectionDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 string val = source.ReadString();
if(val != null) { obj.elemId = val; }
}
      break;
    case 4:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.RouteConnectionDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 string val = source.ReadString();
if(val != null) { obj.elemText = val; }
}
      break;
    default:
      if(ReferenceEquals(obj, null)) {
        obj = new caldarex.world.entities.STileDTO.RouteConnectionDTO();
        ProtoReader.NoteObject(obj, source);
      }
      source.AppendExtensionData(obj);
      break;
    }
  }
  if(ReferenceEquals(obj, null)) {
    obj = new caldarex.world.entities.STileDTO.RouteConnectionDTO();
    ProtoReader.NoteObject(obj, source);
  }
  return obj;
}

/// <summary>
/// Writes x and z as varints, then each connection as its own length-prefixed field-3 entry; a null
/// or empty connection list adds nothing.
/// </summary>
private static void Write(caldarex.world.entities.STileDTO.RoutePointDTO obj, ProtoWriter dest) {
Type expected = typeof(caldarex.world.entities.STileDTO.RoutePointDTO);
if(!ReferenceEquals(obj.GetType(), expected)) {
  TypeModel.ThrowUnexpectedSubtype(expected, obj.GetType());
}
  ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
  ProtoWriter.WriteInt32(obj.x, dest);
  ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
  ProtoWriter.WriteInt32(obj.z, dest);
{
 System.Collections.Generic.List<caldarex.world.entities.STileDTO.RouteConnectionDTO> list = obj.connection;
if(list != null) {
 using (System.Collections.Generic.List<caldarex.world.entities.STileDTO.RouteConnectionDTO>.Enumerator e = list.GetEnumerator()) {
    while(e.MoveNext()) {
      ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
      SubItemToken token = ProtoWriter.StartSubItem(e.Current, dest);
      Write(e.Current, dest);
      ProtoWriter.EndSubItem(token, dest);
    }
 }
}
}
  ProtoWriter.AppendExtensionData(obj, dest);
}

/// <summary>
/// Reads a road point; field 3 pulls a run of connections, each read into a fresh
/// RouteConnectionDTO within its own sub-item.
/// </summary>
private static caldarex.world.entities.STileDTO.RoutePointDTO Read(caldarex.world.entities.STileDTO.RoutePointDTO obj, ProtoReader source) {
  int num;
  while((num = source.ReadFieldHeader()) > 0) {
    switch(num) {
    case 1:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.RoutePointDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 int val = source.ReadInt32();
obj.x = val;
}
      break;
    case 2:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.RoutePointDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 int val = source.ReadInt32();
obj.z = val;
}
      break;
    case 3:
if(ReferenceEquals(obj, null)) {
  obj = new caldarex.world.entities.STileDTO.RoutePointDTO();
  ProtoReader.NoteObject(obj, source);
}
{
 System.Collections.Generic.List<caldarex.world.entities.STileDTO.RouteConnectionDTO> list = obj.connection;
if(list == null) {
  list = new System.Collections.Generic.List<caldarex.world.entities.STileDTO.RouteConnectionDTO>();
}
      // Connections are read in one pass while the headers keep field number 3; any other header
      // returns control to the outer loop.
      int fieldNumber = source.FieldNumber;
      do {
        SubItemToken token = ProtoReader.StartSubItem(source);
        list.Add(Read((caldarex.world.entities.STileDTO.RouteConnectionDTO)null, source));
        ProtoReader.EndSubItem(token, source);
      } while (source.TryReadFieldHeader(fieldNumber));
      break;
}
    default:
      if(ReferenceEquals(obj, null)) {
        obj = new caldarex.world.entities.STileDTO.RoutePointDTO();
        ProtoReader.NoteObject(obj, source);
      }
      source.AppendExtensionData(obj);
      break;
    }
  }
  if(ReferenceEquals(obj, null)) {
    obj = new caldarex.world.entities.STileDTO.RoutePointDTO();
    ProtoReader.NoteObject(obj, source);
  }
  return obj;
}

    /// <summary>
    /// Array.IndexOf finds only types listed exactly in knownTypes; typeof(RoutePackageDTO) gives
    /// 3, while any other type, including a subclass, gives -1, which matches no case in Serialize
    /// or Deserialize.
    /// </summary>
    protected override int GetKeyImpl(Type type)
    {
        return Array.IndexOf(knownTypes, type);
    }

    /// <summary>
    /// The key selects the Write overload by casting value to the type at that position; a value of
    /// another type makes the cast throw InvalidCastException, and a key outside 0 to 7 writes
    /// nothing.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        switch(key)
        {
            case 0: Write((caldarex.world.entities.RouteDTO)value, dest); break;
            case 1: Write((caldarex.world.entities.RouteDTO.NavigationPointDTO)value, dest); break;
            case 2: Write((caldarex.world.entities.RouteDTO.RouteStageDTO)value, dest); break;
            case 3: Write((caldarex.world.entities.RoutePackageDTO)value, dest); break;
            case 4: Write((caldarex.world.entities.STileDTO)value, dest); break;
            case 5: Write((caldarex.world.entities.STileDTO.EnrichmentDTO)value, dest); break;
            case 6: Write((caldarex.world.entities.STileDTO.RouteConnectionDTO)value, dest); break;
            case 7: Write((caldarex.world.entities.STileDTO.RoutePointDTO)value, dest); break;
        }
    }

    /// <summary>
    /// A null value makes the chosen Read create a fresh object, while an existing instance is
    /// filled in place, so data read into it merges with what it already holds. A key outside 0 to
    /// 7 returns null.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        switch(key)
        {
            case 0:
                return Read((caldarex.world.entities.RouteDTO)value, source);
            case 1:
                return Read((caldarex.world.entities.RouteDTO.NavigationPointDTO)value, source);
            case 2:
                return Read((caldarex.world.entities.RouteDTO.RouteStageDTO)value, source);
            case 3:
                return Read((caldarex.world.entities.RoutePackageDTO)value, source);
            case 4:
                return Read((caldarex.world.entities.STileDTO)value, source);
            case 5:
                return Read((caldarex.world.entities.STileDTO.EnrichmentDTO)value, source);
            case 6:
                return Read((caldarex.world.entities.STileDTO.RouteConnectionDTO)value, source);
            case 7:
                return Read((caldarex.world.entities.STileDTO.RoutePointDTO)value, source);
            default:
                return null;
        }
    }
}
