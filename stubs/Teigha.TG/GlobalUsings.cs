// Part of the Teigha/ODA stand-in compiled into part 070: many of the part's wrapper files name the engine
// core's types (OdRxObject, OdRxClass, OdResult ...) without a using directive; this brings Teigha.Core into scope.
global using Teigha.Core;
