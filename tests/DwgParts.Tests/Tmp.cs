using System;
using Teigha.TD;
using Xunit;
using QualenixLib.Extensions;
namespace DwgParts.Tests {
public class TmpT {
  [Fact] public void T() {
    var srv = new ExHostAppServices();
    var db = srv.readFile("/tmp/i38/d/bracket.dxf", true, false);
    var id = db.getBlockTableId();
    Console.WriteLine("id " + id.isNull() + " " + id.isValid());
    var o = id.openObject(OpenMode.kForRead);
    Console.WriteLine("o " + (o == null ? "null" : o.GetType().FullName));
    var ms = db.GetModelSpace();
    Console.WriteLine("ms " + ms);
  }
}}
