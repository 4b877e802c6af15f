/*
 * Wraps a TopNet.Part together with the CadService it came from and that service's database, so
 * Lua-facing code can pass a part around as one object. Equality compares only the wrapped parts,
 * never the service.
 */
using System;



namespace WelveDex.Wrappers
{
    public class CadPart : IEquatable<CadPart>
    {
        readonly TopNet.Part _part;
        readonly Teigha.TD.OdDbDatabase _database;
        readonly Services.CadService _cadService;

        /// <summary>
        /// Takes whatever part is active in the service at construction time; later changes to
        /// ActivePart are not followed by this wrapper.
        /// </summary>
        public CadPart(Services.CadService cadService)
        {
            _part = cadService.Parts.ActivePart;
            _database = cadService.Database;
            _cadService = cadService;
        }

        public CadPart(TopNet.Part part, Services.CadService cadService)
        {
            _part = part;
            _database = cadService.Database;
            _cadService = cadService;
        }

        public Teigha.TD.OdDbDatabase Database
        {
            get { return _database; }
        }

        public Services.CadService CadService
        {
            get { return _cadService; }
        }

        public override string ToString()
        {
            return string.Format("<Part: {0}>", _part.Name);
        }

        public bool Equals(CadPart other)
        {
            if (other == null) return false;
            return _part.Equals(other._part);
        }

        public TopNet.Part InnerObject
        {
            get { return _part; }
        }
    }
}
