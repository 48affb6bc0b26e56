/*
 * xUnit tests pin down WorldProtosSerializer on the route-package contracts, working through small
 * helpers that turn objects into byte arrays and bytes back into objects of a named type,
 * optionally merged into one passed in. Sample and EightTypes build the object graphs most tests
 * start from. The checks cover exact wire bytes, lossless round trips per contract type, kept
 * unknown fields, byte-for-byte agreement with protobuf-net's ProtoBuf.Serializer, which default
 * values get written, merging into existing objects, refusal of types outside the contracts, and
 * empty input.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace caldarex.world.entities.tests {
  public class WorldProtosSerializerTests {
    /// <summary>
    /// Static, so the serializer is built once for the class; xUnit creates a new class instance
    /// for each test.
    /// </summary>
    private static readonly WorldProtosSerializer model = new WorldProtosSerializer();

    private static byte[] Write(object value) {
      // ToArray copies the whole written buffer whatever the stream position, so no rewind is
      // needed after Serialize.
      var stream = new MemoryStream();
      model.Serialize(stream, value);
      return stream.ToArray();
    }

    /// <summary>
    /// Each call wraps the bytes in a fresh stream at position 0; a non-null existing object is
    /// handed on so the serializer fills it instead of creating one.
    /// </summary>
    private static object Read(byte[] bytes, Type type, object existing = null)
      => model.Deserialize(new MemoryStream(bytes), existing, type);

    /// <summary>
    /// Spaces only group bytes for reading and are stripped first; the rest must be an even count
    /// of hex digits or FromHexString throws.
    /// </summary>
    private static byte[] Hex(string text) => Convert.FromHexString(text.Replace(" ", ""));

    /// <summary>
    /// Two tiles (the second with every optional member left at its default) and a route with two
    /// points and a stage.
    /// </summary>
    private static RoutePackageDTO Sample() {
      var tile = new STileDTO { tx = 1, ty = -2, x = 1.5f, y = 2.5f, z = 3.5f, image = new byte[] { 1, 2 }, imageSingleColorCode = 7 };
      tile.enrichment.Add(new STileDTO.EnrichmentDTO { type = "tree", x = 1, y = 2, z = 3, parent = "t1", display = "Oak", rotation = 90 });
      // Display and rotation stay unset here; ReadsTheWholeGraphBack expects them back as "" and
      // 0.
      tile.enrichment.Add(new STileDTO.EnrichmentDTO { type = "rock", parent = "t1" });
      var road = new STileDTO.RoutePointDTO { x = 3, z = 4 };
      road.connection.Add(new STileDTO.RouteConnectionDTO { x = 5, z = 6, elemId = "e1", elemText = "bridge" });
      road.connection.Add(new STileDTO.RouteConnectionDTO { x = 7, z = 8 });
      tile.roadpoint.Add(road);
      var package = new RoutePackageDTO { route = new RouteDTO { name = "r1", displayName = "Ridge", lat = 47.1, lon = 8.2 } };
      package.stile.Add(tile);
      package.stile.Add(new STileDTO { tx = 2 });
      package.route.point.Add(new RouteDTO.NavigationPointDTO { id = 1, junction = true, locx = 1, locy = 2, locz = 3, linked = "2" });
      package.route.point.Add(new RouteDTO.NavigationPointDTO { id = 2, linked = "" });
      package.route.stage.Add(new RouteDTO.RouteStageDTO { stageId = 1, startPointId = 1, endPointId = 2, startDisplayName = "A", targetDisplayName = "B" });
      return package;
    }

    /// <summary>One object of each of the eight contract types, in the serializer's key order.</summary>
    private static object[] EightTypes() {
      var package = Sample();
      var tile = package.stile[0];
      return new object[] {
        package.route, package.route.point[0], package.route.stage[0], package,
        tile, tile.enrichment[0], tile.roadpoint[0].connection[0], tile.roadpoint[0],
      };
    }

    [Fact]
    public void WritesTilesThenRoute() {
      var tile = new STileDTO { tx = 1, ty = 2, x = 1, image = new byte[] { 7 }, imageSingleColorCode = 5 };
      tile.enrichment.Add(new STileDTO.EnrichmentDTO { type = "e", parent = "p" });
      var road = new STileDTO.RoutePointDTO { x = 3, z = 4 };
      road.connection.Add(new STileDTO.RouteConnectionDTO { x = 5, z = 6 });
      tile.roadpoint.Add(road);
      var package = new RoutePackageDTO { route = new RouteDTO { name = "r", displayName = "R" } };
      package.stile.Add(tile);
      package.route.point.Add(new RouteDTO.NavigationPointDTO { id = 1, linked = "l" });
      package.route.stage.Add(new RouteDTO.RouteStageDTO { stageId = 1, startPointId = 1, endPointId = 1, startDisplayName = "a", targetDisplayName = "b" });

      // Each tag byte is field number times 8 plus wire type: 0A opens field 1 (the tile) and 12
      // opens field 2 (the route), both length-delimited, followed by 3B = 59 and 3E = 62 bytes.
      // In the tile, 1D 0000803F is x = 1.0 as a little-endian fixed32 float, while y and z still
      // write four zero bytes; the nested 3A, 42 and 1A entries carry the enrichment, road point
      // and connection, each prefixed by its length.
      var expected = Hex(
        "0A 3B" + " 08 01 10 02 1D 0000803F 25 00000000 2D 00000000 32 01 07"
          + " 3A 15 0A 01 65 15 00000000 1D 00000000 25 00000000 2A 01 70"
          + " 42 0A 08 03 10 04 1A 04 08 05 10 06"
          + " 48 05"
        + " 12 3E" + " 0A 01 72 12 01 52 19 0000000000000000 21 0000000000000000"
          + " 2A 16 08 01 10 00 1D 00000000 25 00000000 2D 00000000 32 01 6C"
          + " 32 0C 08 01 10 01 18 01 22 01 61 2A 01 62");
      Assert.Equal(expected, Write(package));
    }

    [Fact]
    public void ReadsTheWholeGraphBack() {
      var back = (RoutePackageDTO)Read(Write(Sample()), typeof(RoutePackageDTO));

      Assert.Equal(new[] { 1, 2 }, back.stile.Select(t => t.tx));
      var tile = back.stile[0];
      Assert.Equal((-2, 1.5f, 2.5f, 3.5f, 7), (tile.ty, tile.x, tile.y, tile.z, tile.imageSingleColorCode));
      Assert.Equal(new byte[] { 1, 2 }, tile.image);
      Assert.Equal(new[] { ("tree", 1f, 2f, 3f, "t1", "Oak", 90f), ("rock", 0f, 0f, 0f, "t1", "", 0f) },
        tile.enrichment.Select(e => (e.type, e.x, e.y, e.z, e.parent, e.display, e.rotation)));
      var road = Assert.Single(tile.roadpoint);
      Assert.Equal((3, 4), (road.x, road.z));
      Assert.Equal(new[] { (5, 6, "e1", "bridge"), (7, 8, "", "") }, road.connection.Select(c => (c.x, c.z, c.elemId, c.elemText)));
      var bare = back.stile[1];
      // The bare tile's image comes back null, not empty, because an unset image writes no field
      // at all.
      Assert.Equal((0, 0f, null, 0), (bare.ty, bare.x, bare.image, bare.imageSingleColorCode));
      Assert.Empty(bare.enrichment);
      Assert.Empty(bare.roadpoint);

      var route = back.route;
      Assert.Equal(("r1", "Ridge", 47.1, 8.2), (route.name, route.displayName, route.lat, route.lon));
      Assert.Equal(new[] { (1, true, 1f, 2f, 3f, "2"), (2, false, 0f, 0f, 0f, "") },
        route.point.Select(p => (p.id, p.junction, p.locx, p.locy, p.locz, p.linked)));
      Assert.Equal(new[] { (1, 1, 2, "A", "B") },
        route.stage.Select(s => (s.stageId, s.startPointId, s.endPointId, s.startDisplayName, s.targetDisplayName)));
    }

    [Fact]
    public void EachContractTypeIsItsOwnMessage() {
      foreach (var value in EightTypes()) {
        var bytes = Write(value);
        var back = Read(bytes, value.GetType());
        Assert.IsType(value.GetType(), back);
        // Re-serializing what was read must give the same bytes, which fails if any member is lost
        // or changed on the way through.
        Assert.Equal(bytes, Write(back));
      }
    }

    [Fact]
    public void UnknownFieldsAreWrittenBack() {
      foreach (var value in EightTypes()) {
        // Field 15 as a varint of 42: no contract declares it.
        var bytes = Write(value).Concat(Hex("78 2A")).ToArray();
        // Byte equality shows the unknown field is kept on the object after reading and emitted
        // again after the declared fields.
        Assert.Equal(bytes, Write(Read(bytes, value.GetType())));
      }
    }

    [Fact]
    public void AttributeModelAgreesWithTheSerializer() {
      var bytes = Write(Sample());
      var stream = new MemoryStream();
      // Matching bytes here, and re-encoding in both directions below, show that both serializers
      // agree on field numbers, wire types and which defaults are written.
      ProtoBuf.Serializer.Serialize(stream, Sample());
      Assert.Equal(bytes, stream.ToArray());

      var byAttributes = ProtoBuf.Serializer.Deserialize<RoutePackageDTO>(new MemoryStream(bytes));
      Assert.Equal(bytes, Write(byAttributes));
      stream = new MemoryStream();
      ProtoBuf.Serializer.Serialize(stream, Read(bytes, typeof(RoutePackageDTO)));
      Assert.Equal(bytes, stream.ToArray());
    }

    [Fact]
    public void OptionalDefaultsAreOmittedWhileRequiredZerosAreWritten() {
      // STileDTO and NavigationPointDTO both write two varints at fields 1 and 2 and three floats
      // at fields 3 to 5 even when zero, giving these 19 bytes; null strings and bytes, empty
      // lists and a zero color code are left out.
      var zeros = "08 00 10 00 1D 00000000 25 00000000 2D 00000000";
      Assert.Equal(Hex(zeros), Write(new STileDTO()));
      Assert.Equal(Hex(zeros), Write(new RouteDTO.NavigationPointDTO()));
      Assert.Equal(Hex("15 00000000 1D 00000000 25 00000000"), Write(new STileDTO.EnrichmentDTO()));
      Assert.Equal(Hex("08 00 10 00"), Write(new STileDTO.RouteConnectionDTO()));
      Assert.Equal(Hex("08 00 10 00 18 00"), Write(new RouteDTO.RouteStageDTO()));
      // A default route writes only its two doubles; the null names and empty lists produce
      // nothing.
      Assert.Equal(Hex("19 0000000000000000 21 0000000000000000"), Write(new RouteDTO()));
    }

    [Fact]
    public void ReadingIntoAnExistingObjectFillsItInPlace() {
      var existing = new RoutePackageDTO { route = new RouteDTO { name = "old", displayName = "Old", lat = 1 } };
      existing.stile.Add(new STileDTO { tx = 9 });
      existing.route.point.Add(new RouteDTO.NavigationPointDTO { id = 9 });
      var route = existing.route;

      // The serializer returns the very object it was given rather than a copy.
      Assert.Same(existing, Read(Write(Sample()), typeof(RoutePackageDTO), existing));
      Assert.Same(route, existing.route);
      // Lists are appended to: the existing tile 9 stays in front of the two read ones.
      Assert.Equal(new[] { 9, 1, 2 }, existing.stile.Select(t => t.tx));
      // Scalars are replaced, and the existing route instance is kept and filled rather than
      // swapped for a new one.
      Assert.Equal(("r1", "Ridge", 47.1), (route.name, route.displayName, route.lat));
      Assert.Equal(new[] { 9, 1, 2 }, route.point.Select(p => p.id));

      var tile = new STileDTO { image = new byte[] { 1 }, imageSingleColorCode = 4 };
      // Worked case: the existing image {1} plus the read {2} gives {1, 2}; tx goes from 0 to 3,
      // while the color code stays 4 because a zero color code writes no field.
      Read(Write(new STileDTO { tx = 3, image = new byte[] { 2 } }), typeof(STileDTO), tile);
      Assert.Equal((3, 4), (tile.tx, tile.imageSingleColorCode));
      Assert.Equal(new byte[] { 1, 2 }, tile.image);
    }

    private class DerivedTile : STileDTO { }

    private class Foreign { }

    [Fact]
    public void DerivedAndForeignTypesAreRefused() {
      var package = Sample();
      package.stile.Add(new DerivedTile());
      // ThrowsAny also accepts subclasses of InvalidOperationException.
      var refused = Assert.ThrowsAny<InvalidOperationException>(() => Write(package));
      Assert.Contains("Unexpected sub-type", refused.Message);

      Assert.Throws<InvalidOperationException>(() => Write(new Foreign()));
      // Even an empty stream throws for Foreign, so the type is refused before any bytes are read.
      Assert.Throws<InvalidOperationException>(() => Read(new byte[0], typeof(Foreign)));
    }

    [Fact]
    public void AnEmptyStreamReadsAsANewEmptyObject() {
      foreach (var type in EightTypes().Select(value => value.GetType())) {
        // An empty stream still yields a new instance of the requested type, never null.
        Assert.IsType(type, Read(new byte[0], type));
      }
      var route = (RouteDTO)Read(new byte[0], typeof(RouteDTO));
      // Unlike the enrichment display and connection elemId read back as "", route strings stay
      // null when nothing sets them.
      Assert.Equal((null, null, 0d), (route.name, route.displayName, route.lat));
      Assert.Empty(route.point);
    }
  }
}
