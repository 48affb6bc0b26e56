/*
 * Top-level statements build one RoutePackageDTO with two tiles and a three-point, one-stage
 * route. They pass it through WorldProtosSerializer to a file and back, and the int they return
 * becomes the process exit code.
 */
using System;
using System.IO;
using caldarex.world.entities;

// Writes a small route package to the file named by the first argument, reads it back and prints
// what came back.
if (args.Length == 0) {
  // Without a path argument, usage goes to standard error and the exit code is 1.
  Console.Error.WriteLine("usage: dotnet run --project example -- FILE");
  return 1;
}

var tile = new STileDTO { tx = 10, ty = 20, image = new byte[] { 1, 2, 3 } };
tile.enrichment.Add(new STileDTO.EnrichmentDTO { type = "tree", x = 1, y = 0, z = 2, parent = "tile-10-20", display = "Oak" });
var road = new STileDTO.RoutePointDTO { x = 4, z = 5 };
road.connection.Add(new STileDTO.RouteConnectionDTO { x = 6, z = 7, elemId = "bridge-1" });
tile.roadpoint.Add(road);

var package = new RoutePackageDTO { route = new RouteDTO { name = "ridge", displayName = "Ridge walk", lat = 47.37, lon = 8.54 } };
package.stile.Add(tile);
package.stile.Add(new STileDTO { tx = 11, ty = 20, imageSingleColorCode = 0x336633 });
package.route.point.Add(new RouteDTO.NavigationPointDTO { id = 1, locx = 0, locz = 0, linked = "2" });
package.route.point.Add(new RouteDTO.NavigationPointDTO { id = 2, junction = true, locx = 12, locz = 3, linked = "3" });
package.route.point.Add(new RouteDTO.NavigationPointDTO { id = 3, locx = 20, locz = 9, linked = "" });
package.route.stage.Add(new RouteDTO.RouteStageDTO { stageId = 1, startPointId = 1, endPointId = 3, startDisplayName = "Car park", targetDisplayName = "Summit" });

var serializer = new WorldProtosSerializer();
// File.Create truncates any existing file, and the end of the using block closes it so every byte
// is flushed before the same path is reopened for reading.
using (var file = File.Create(args[0])) {
  serializer.Serialize(file, package);
}
RoutePackageDTO back;
using (var file = File.OpenRead(args[0])) {
  // A null existing object makes the serializer create a new package; the cast is needed because
  // Deserialize returns object.
  back = (RoutePackageDTO)serializer.Deserialize(file, null, typeof(RoutePackageDTO));
}

Console.WriteLine($"tiles: {back.stile.Count}");
Console.WriteLine($"route: {back.route.name} ({back.route.displayName})");
Console.WriteLine($"points: {back.route.point.Count}, stages: {back.route.stage.Count}");
return 0;
