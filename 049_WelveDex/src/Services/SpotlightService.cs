/*
 * Recolours, fades or makes transparent the drawing of model-space entities according to the CAD
 * part that owns each entity's layer, by overruling worldDraw and viewportDraw. Both draw methods
 * go through PrepareForRedraw, which reads the cached settings, finds the layer's part through the
 * PartManager and picks a colour. It then either sets traits on the draw context or recolours a
 * cached clone that is drawn instead of the database entity. The colour chosen for the latest
 * top-level entity is kept in _paintColor and the static _keepColor flag, and entities not owned
 * by model space reuse it. NotifySettingsChanged must run after any settings change, and Terminate
 * disposes the clones and drops the database references.
 */
#region Header

#region Using directives

using System;
using System.Collections.Generic;
using DwgParts;
using QualenixLib.Extensions;
using QualenixLib.Utils;
using WelveDex.Constants;
using WelveDex.Properties;
using TopNet;
using Teigha.Core;
using Teigha.TD;
using Teigha.Runtime;

#endregion

// ReSharper disable once CheckNamespace

#endregion

namespace WelveDex.Services
{
    /// <summary>
    ///     OdGiDrawableOverrule to modify the appearance of entities through overruling of specific draw functions
    ///     (worldDraw, viewportDraw).
    /// </summary>
    public class SpotlightService : OdGiDrawableOverrule
    {
        // Special colors used during redraw
        private static bool _keepColor;

        //caching of used structures for better performances
        private readonly Dictionary<OdCmColor, OdCmColor> _colorsMapDictionary;
        /// <summary>
        /// Per-entity clones drawn in place of the source entity, keyed by the source object id;
        /// they are reused across redraws and disposed only in Terminate.
        /// </summary>
        private readonly Dictionary<OdDbObjectId, OdDbEntity> _mappaCloniSpotlight;
        /// <summary>
        /// Positive cache of layer id to owning part; ResetCache does not clear it.
        /// </summary>
        private readonly Dictionary<OdDbObjectId, Part> _layerMapDictionary;
        /// <summary>
        /// Per-layer paint colour cache filled by Ent2ColorFromParts; only non-null colours are
        /// stored, so layers that resolve to no colour are looked up again on each draw.
        /// </summary>
        private readonly Dictionary<OdDbObjectId, OdCmColor> _layerColorDictionary;
        /// <summary>
        /// Negative cache of layers whose name matched no part, so the part tree is not searched
        /// for them again.
        /// </summary>
        private readonly HashSet<OdDbObjectId> _layerNotAggrList;
        private readonly HashSet<OdDbObjectId> _idLayersToSkip;
        /// <summary>
        /// Layers listed here are always painted with the parent spotlight colour, before any cache
        /// or part lookup; the set is filled by callers through LayersLocked.
        /// </summary>
        private readonly HashSet<OdDbObjectId> _idLayersLocked;
        /// <summary>
        /// Ids of the dimension blocks found in model space, or null when the constructor was told
        /// a new drawing is being opened.
        /// </summary>
        private HashSet<OdDbObjectId> _dimensions;

        public HashSet<OdDbObjectId> Dimensions
        {
            // Assigns only while no set exists yet, so a set collected by the constructor or an
            // earlier assignment is never replaced.
            set
            {
                if (_dimensions == null)
                    _dimensions = value;
            }
        }

        /// <summary>
        /// Threshold under which a table break height counts as zero in DisableTableBreak.
        /// </summary>
        private readonly double _tolerance;
        private PartManager _prtman;
        private OdDbDatabase _tdDatabase;
        private readonly OdDbBlockTableRecord _modelSpace;
        /// <summary>
        /// Colour chosen for the most recent top-level entity; nested entities drawn afterwards
        /// reuse it while _keepColor is false.
        /// </summary>
        private OdCmColor _paintColor;

        // Initialization
        private SpotLightFading _fadingLevel;
        /// <summary>
        /// When true, isApplicable returns false and the overrule stops changing any drawing.
        /// </summary>
        public bool SkipReColorSpLight { get; set; }
        private bool _overrulesOnAnnotations;
        private SpotlightColorMode _spotlightColorMode;
        private OdCmColor _spotlightColor;
        private OdCmColor _spotlightColorChildren;
        private OverrulesModes _spotlightStatus;
        /// <summary>
        /// Transparency percentage from the settings; any value above zero turns on the
        /// transparency pass.
        /// </summary>
        private int _overruleTrasparency;
        /// <summary>
        /// Last percentage turned into an alpha value, so the alpha is rebuilt only when the
        /// setting changes.
        /// </summary>
        private int _lastTransparencyFactor;
        private OdCmTransparency _trans;

        public HashSet<OdDbObjectId> LayersToSkip
        {
            get { return _idLayersToSkip; }
        }

        public HashSet<OdDbObjectId> LayersLocked
        {
            get { return _idLayersLocked; }
        }

        public SpotlightService(OdDbDatabase tdDatabase, PartManager prtman, bool openingNewDwg = false)
        {
            // _keepColor is static, so every instance shares it; resetting it here starts with no
            // inherited colour.
            _keepColor = true;
            _prtman = prtman;
            _tdDatabase = tdDatabase;
            _modelSpace = tdDatabase.GetModelSpace();
            _colorsMapDictionary = new Dictionary<OdCmColor, OdCmColor>();
            _layerMapDictionary = new Dictionary<OdDbObjectId, Part>();
            _mappaCloniSpotlight = new Dictionary<OdDbObjectId, OdDbEntity>();
            _layerColorDictionary = new Dictionary<OdDbObjectId, OdCmColor>();
            _layerNotAggrList = new HashSet<OdDbObjectId>();
            // When a new drawing is being opened, model space is not scanned and Dimensions can be
            // set later instead.
            if (!openingNewDwg)
                _dimensions = CollectDimensions();
            _idLayersToSkip = new HashSet<OdDbObjectId>();
            _idLayersLocked = new HashSet<OdDbObjectId>();
            _overruleTrasparency = 0;
            // Must run before InitializeTransparency, because the alpha computation reads the
            // transparency percentage loaded here.
            NotifySettingsChanged();
            _tolerance = 0.001;
            InitializeTransparency();
            SkipReColorSpLight = false;
        }

        public void NotifySettingsChanged()
        {
            // Each call replaces every cached setting; the alpha value itself is rebuilt lazily on
            // the next draw through UpdateTransparencyFactor.
            _fadingLevel = GetOverruleFadingValueFromVariable();
            _spotlightStatus = GetSpotlightStatus();
            _spotlightColorMode = GetSpotlightColorMode();
            _spotlightColor = GetSpotlightColorParent();
            _spotlightColorChildren = GetSpotlightColorChildren();
            _overrulesOnAnnotations = Settings.Default.OverrulesOnAnnotation;
            _overruleTrasparency = GetOverruleTransparencyValueFromVariable();
        }

        /// <summary>
        ///     Cleanup for this object. Clears all caches and releases the held references.
        /// </summary>
        public void Terminate()
        {
            // Clones are owned by this service, so they are disposed here before the map is
            // emptied.
            foreach (var kvp in _mappaCloniSpotlight)
                kvp.Value.Dispose();
            _mappaCloniSpotlight.Clear();
            _colorsMapDictionary.Clear();
            _layerMapDictionary.Clear();
            _layerColorDictionary.Clear();
            if (_dimensions != null)
                _dimensions.Clear();
            _idLayersToSkip.Clear();
            _idLayersLocked.Clear();
            _modelSpace.Dispose();
            // With these references null, PrepareForRedraw returns null at once and every entity
            // is drawn unchanged.
            _prtman = null;
            _tdDatabase = null;
        }

        public void ResetCache()
        {
            // Clears only the per-layer state; the layer-to-part maps and the faded-colour cache
            // survive a reset.
            _idLayersLocked.Clear();
            _idLayersToSkip.Clear();
            _layerColorDictionary.Clear();
        }

        public bool IsSpotlightActive()
        {
            return _spotlightColorMode != SpotlightColorMode.Disable;
        }

        public bool IsSpotlightChildrenActive()
        {
            return _spotlightColorMode == SpotlightColorMode.Children;
        }

        private bool IsFadingActive()
        {
            return _fadingLevel != SpotLightFading.FadingDisabled;
        }

        private bool IsTransparencyActive()
        {
            return _overruleTrasparency > 0;
        }

        public void SetFadingLevel(SpotLightFading fadingLevel)
        {
            _fadingLevel = fadingLevel;
        }

        /// <summary>
        ///     Check if current entity is a top level entity
        /// </summary>
        /// <param name="pEnt">The entity to check</param>
        /// <returns>True if the entity is top level</returns>
        private bool IsTopLevelEntity(OdDbEntity pEnt)
        {
            OdDbObjectId ownerId = pEnt.ownerId();
            // True only for entities owned directly by the model-space block; entities inside
            // block definitions are not top level.
            return ownerId.IsEqual(_modelSpace.objectId());
        }

        private bool IsEntityToColorOrColorAnnotations(OdDbEntity pEnt)
        {
            // True for every entity when annotations are overruled; otherwise dimensions and MText
            // are excluded through IsEntityToColor.
            return _overrulesOnAnnotations || (!_overrulesOnAnnotations && IsEntityToColor(pEnt));
        }

        private void InitializeTransparency()
        {
            _trans = new OdCmTransparency();
            _trans.setMethod(OdCmTransparency.transparencyMethod.kByAlpha);
            // -1 never matches a real percentage, so the call below always computes the first
            // alpha value.
            _lastTransparencyFactor = -1;
            UpdateTransparencyFactor();
        }

        private void UpdateTransparencyFactor()
        {
            // Converts a transparency percentage into an alpha value: 30 gives 100 - 30 = 70, then
            // 2.55 * 70 = 178.5, which the byte cast truncates to 178; 0 gives 255, which is fully
            // opaque.
            var transparency = _overruleTrasparency;
            if (_lastTransparencyFactor == transparency)
                return;
            var toSet = 100 - transparency;
            var ia = 2.55 * toSet;
            _trans.setAlpha((byte) ia);
            _lastTransparencyFactor = transparency;
        }

        /// <summary>
        ///     Retrieve the parent layer of a given entity
        /// </summary>
        /// <param name="pEnt"></param>
        /// <returns></returns>
        private OdDbObjectId GetLayerIdFromEnt(OdDbEntity pEnt)
        {
            return pEnt.layerId();
        }


        internal bool IsOverrulesActive()
        {
            return _spotlightStatus != OverrulesModes.Disable;
        }

        public void SetOverrulesOnAnnotations(bool overruleOnAnnotations)
        {
            _overrulesOnAnnotations = overruleOnAnnotations;
        }

        private static OdCmColor GetSpotlightColorParent()
        {
            var colParent = Settings.Default.SpotlightColorParent;
            var spotlightColor = new OdCmColor();
            spotlightColor.setRGB(colParent.R, colParent.G, colParent.B);
            return spotlightColor;
        }

        private static OdCmColor GetSpotlightColorChildren()
        {
            var colChildren = Settings.Default.SpotlightColorChildren;
            var spotlightColorChldren = new OdCmColor();
            spotlightColorChldren.setRGB(colChildren.R, colChildren.G, colChildren.B);
            return spotlightColorChldren;
        }

        /// <summary>
        /// Maps the localized labels shown in the selection list to the overrule modes.
        /// </summary>
        public static Dictionary<string, OverrulesModes> OverrulesModesCbx = new Dictionary
            <string, OverrulesModes>
            {{Resources.SpotlightService_OverrulesModesCbx_Off, OverrulesModes.Disable},
                {Resources.SpotlightService_OverrulesModesCbx_On, OverrulesModes.Spotlight},
                {Resources.SpotlightService_OverrulesModesCbx_Fading, OverrulesModes.Fading}};

        internal OverrulesModes GetSpotlightStatus()
        {
            return Settings.Default.OverrulesMode;
        }

        internal SpotlightColorMode GetSpotlightColorMode()
        {
            return Settings.Default.SpotlightColorMode;
        }

        internal static SpotLightFading GetOverruleFadingValueFromVariable()
        {
            // Fading applies only in Fading mode; in any other mode this returns FadingDisabled,
            // whatever fading level is stored.
            if (Settings.Default.OverrulesMode != OverrulesModes.Fading)
                return SpotLightFading.FadingDisabled;
            SpotLightFading fadingLevel;
            switch (Settings.Default.OverrulesFadingLevel)
            {
                case OverrulesFadingLevel.Maximum:
                    fadingLevel = SpotLightFading.FadingMaxLight;
                    break;
                case OverrulesFadingLevel.Medium:
                    fadingLevel = SpotLightFading.FadingMediumLight;
                    break;
                case OverrulesFadingLevel.Minimum:
                    fadingLevel = SpotLightFading.FadingMinLight;
                    break;
                default:
                    fadingLevel = SpotLightFading.FadingDisabled;
                    break;
            }

            return fadingLevel;
        }

        internal static int GetOverruleTransparencyValueFromVariable()
        {
            return Settings.Default.OverrulesTransparencyLevel;
        }

        #region Service Functions

        /// <summary>
        ///     Retrieves the Part (from PartManager) associated to the specified DwgLayer
        /// </summary>
        /// <param name="idLay">OdDbObjectId of the DwgLayer</param>
        /// <returns>Part</returns>
        private Part GetPrtFromLay(OdDbObjectId idLay)
        {
            // Layer ids with no part return null at once from the negative cache.
            if (_layerNotAggrList.Contains(idLay))
                return null;
            Part prt;
            if (!_layerMapDictionary.TryGetValue(idLay, out prt))
            {
                var symbName = Qualenix.GetSymbolName(idLay);
                // On a cache miss, the layer's symbol name is searched in the part tree under the
                // top part, and the result is cached as either a hit or a miss.
                prt = _prtman.TopPrt.FindPartFromLayer(symbName);
                if (prt == null)
                {
                    _layerNotAggrList.Add(idLay);
                    return null;
                }
                _layerMapDictionary[idLay] = prt;
            }
            return prt;
        }

        private OdCmColor Ent2ColorFromParts(Part prt, OdDbObjectId idLay)
        {
            // Returns null when there is no part, no active part, or the part is the active part
            // itself, so such entities keep their own colour.
            if (prt == null)
                return null;

            Part active = _prtman.ActivePart;
            if (active == null || (prt.Equals(active)))
                return null; // Active Part Color
            int actCol = -1;
            OdCmColor paintColor;
            // A part with its own colour index is painted with that index; otherwise children of
            // the active part get the children colour in Children mode, and every other part gets
            // the parent spotlight colour.
            if (prt.GetColor(ref actCol))
            {
                paintColor = new OdCmColor();
                paintColor.setColorIndex((ushort) actCol);
            }
            else
            {
                paintColor = (_spotlightColorMode == SpotlightColorMode.Children && prt.IsChildOf(active)) ? _spotlightColorChildren : _spotlightColor;
            }

            // Caches the chosen colour per layer, so later entities on the same layer skip the
            // part comparison.
            _layerColorDictionary[idLay] = paintColor;
            return paintColor;
        }

        private bool Ent2ColorFromCache(OdDbObjectId idLay, out OdCmColor color)
        {
            return _layerColorDictionary.TryGetValue(idLay, out color);
        }
        
        private OdCmColor Ent2Color(Part prt, OdDbObjectId idLay)
        {
            // Locked layers take precedence over the cache and over the part colour.
            if (_idLayersLocked.Contains(idLay))
                return _spotlightColor;
            OdCmColor paintColor;
            if (Ent2ColorFromCache(idLay, out paintColor))
                return paintColor;
            paintColor = Ent2ColorFromParts(prt, idLay);
            return paintColor;
        }

        private bool IsEntityToColor(OdDbEntity pEnt)
        {
            // Dimensions and MText are excluded, so they keep their own colour unless annotations
            // are overruled.
            var asDim = OdDbDimension.cast(pEnt);
            if (asDim != null)
                return false;

            var asMText = OdDbMText.cast(pEnt);
            if (asMText != null)
                return false;
            return true;
        }

        private static void ComputeFadedColor(OdCmColor curcol, OdCmColor newcol, SpotLightFading fadingLevel)
        {
            // Scales saturation and value by (100 - level) percent and keeps the hue: at a level
            // value of 40, a colour with s = 1 and v = 1 becomes s = 0.6 and v = 0.6 before
            // conversion back to RGB.
            var redPar1 = curcol.red();
            var greenPar1 = curcol.green();
            var bluePar1 = curcol.blue();

            var redNorm = (float) (redPar1 / 255.0);
            var greenNorm = (float) (greenPar1 / 255.0);
            var blueNorm = (float) (bluePar1 / 255.0);

            float h, s, v;

            QualenixColor.RgbToHsv(redNorm, greenNorm, blueNorm, out h, out s, out v);

            var valueFaded = (float) (v * (100 - (int) fadingLevel) * 0.01);
            var saturationFaded = (float) (s * (100 - (int) fadingLevel) * 0.01);
            float rRed, rGreen, rBlue;
            QualenixColor.HsvToRgb(h, saturationFaded, valueFaded, out rRed, out rGreen, out rBlue);
            // Adding 0.5 before the byte cast rounds each channel to the nearest integer instead
            // of truncating it.
            redPar1 = (byte) ((rRed * 255) + 0.5);
            greenPar1 = (byte) ((rGreen * 255) + 0.5);
            bluePar1 = (byte) ((rBlue * 255) + 0.5);
            newcol.setRGB(redPar1, greenPar1, bluePar1);
        }

        private OdCmColor EntColor2Fading(OdDbEntity asEnt)
        {
            // Resolves the colour that is actually drawn: ByLayer takes the layer colour, and
            // ByBlock takes the colour of the owning block reference, or index 7 in model space.
            var curcol = asEnt.color();
            if (curcol.isByLayer())
            {
                var idLay = asEnt.layerId();
                var asLay = OdDbLayerTableRecord.cast(idLay.safeOpenObject(OpenMode.kForRead));
                if (asLay != null)
                {
                    curcol = asLay.color();
                    asLay.Dispose();
                }
            }
            else if (curcol.isByBlock())
            {
                var idOwn = asEnt.ownerId();
                // An entity owned directly by the model-space block has no block to inherit
                // ByBlock colour from, so it is drawn with index 7.
                var idLay = _modelSpace.objectId();
                if (idLay.IsEqual(idOwn))
                {
                    curcol.setColorIndex(7); //Black white
                }
                else
                {
                    // If the owner is not a block reference, the cast gives null and the ByBlock
                    // colour is left as it is.
                    var asBlk = OdDbBlockReference.cast(idOwn.safeOpenObject(OpenMode.kForRead));
                    if (asBlk != null)
                    {
                        curcol = asBlk.color();
                        asBlk.Dispose();
                    }
                }
            }

            // col is a separate instance that receives the faded RGB, so curcol keeps the
            // original value and serves as the cache key.
            var col = new OdCmColor();
            OdCmColor newcol;
            // Faded colours are cached by the resolved source colour, so only the first entity
            // with a given colour runs the HSV conversion; the cache is cleared only by Terminate.
            var found = _colorsMapDictionary.TryGetValue(curcol, out newcol);

            if (found)
                return newcol;
            ComputeFadedColor(curcol, col, _fadingLevel);
            newcol = col;
            _colorsMapDictionary[curcol] = newcol;
            return newcol;
        }

        /// <summary>
        ///     Set the color of the entity considering the fact that some entities should be cloned
        /// </summary>
        /// <param name="pEnt">The entity to colorize</param>
        /// <param name="typeEnt">The type of entity</param>
        /// <param name="color">The asked color</param>
        private void QsSetColorIndex(OdDbEntity pEnt, TypeEntCloned typeEnt, OdCmColor color)
        {
            // Leaders take both the dimension-line colour and the entity colour, multileaders take
            // only their leader-line colour, and multiline attributes are recoloured through their
            // embedded MText.
            switch (typeEnt)
            {
                case TypeEntCloned.Leader:
                    {
                        var leader = OdDbLeader.cast(pEnt);
                        leader.setDimclrd(color);
                        leader.setColor(color);
                    }
                    break;
                case TypeEntCloned.MLeader:
                    {
                        var mleader = OdDbMLeader.cast(pEnt);
                        mleader.setLeaderLineColor(color);
                    }
                    break;
                case TypeEntCloned.AttMultiLine:
                    {
                        var att = OdDbAttribute.cast(pEnt);
                        // The MText is read, recoloured and written back to the attribute, because
                        // the colour set on the attribute itself does not reach this text.
                        var mtext = att.getMTextAttribute();
                        mtext.setColor(color);
                        att.setMTextAttribute(mtext);
                        mtext.Dispose();
                    }
                    break;
                default:
                    pEnt.setColor(color);
                    break;
            }
        }

        /// <summary>
        ///     Collect all dimensions residing in dwg
        /// </summary>
        private HashSet<OdDbObjectId> CollectDimensions()
        {
            // Stores the id of each dimension's block, not the dimension's own id.
            var dimensions = new HashSet<OdDbObjectId>();
            using (var ms = _modelSpace.newIterator())
            {
                for (ms.start(); !ms.done(); ms.step())
                {
                    // Each entity is disposed at the end of its iteration, and null entities are
                    // skipped.
                    using (var pEnt = ms.entity())
                    {
                        if (pEnt == null)
                            continue;
                        OdDbDimension dim;
                        if ((dim = pEnt as OdDbDimension) != null)
                            dimensions.Add(dim.dimBlockId());
                    }
                }
            }
            return dimensions;
        }

        /// <summary>
        ///     Get the type of entities (useful for all to manage color issue)
        /// </summary>
        /// <param name="pEnt">The entity in object</param>
        /// <param name="entType">The Entity Type</param>
        /// <returns>The TypeEntCloned enumerator</returns>
        private TypeEntCloned GetEntityToCloneType(OdDbEntity pEnt, string entType)
        {
            // Decides by the runtime wrapper type name whether an entity is drawn through a
            // recoloured clone; every type not matched below returns NoToClone and is coloured
            // through the draw traits instead.
            var typeClonedEnt = TypeEntCloned.NoToClone;
            if (entType == "OdDbHatch")
                return TypeEntCloned.Hatch;

            if (entType == "OdDb3dSolid")
                return TypeEntCloned.Solid3D;

            if (entType == "OdDbLeader")
                return _overrulesOnAnnotations ? TypeEntCloned.Leader : TypeEntCloned.NoToClone;

            if (entType == "OdDbRegion")
                return TypeEntCloned.Region;

            if (entType == "OdDbBody")
                return TypeEntCloned.Body;

            if (entType == "OdDbAttribute")
            {
                var att = OdDbAttribute.cast(pEnt);
                if (att != null)
                {
                    // Only multiline attributes are cloned; single-line attributes return
                    // NoToClone.
                    if (att.isMTextAttribute())
                        typeClonedEnt = TypeEntCloned.AttMultiLine;
                    return typeClonedEnt;
                }
            }
            if (entType == "OdDbMLeader")
            {
                if (!_overrulesOnAnnotations)
                    return typeClonedEnt;

                var mleader = OdDbMLeader.cast(pEnt);
                if (mleader != null)
                {
                    var arrowSymbolId = mleader.arrowSymbolId();
                    var mlBlockId = mleader.blockContentId();
                    // Only multileaders with neither an arrow symbol nor block content are cloned;
                    // all others fall through to NoToClone.
                    if ((arrowSymbolId == null) && (mlBlockId == null))
                        return TypeEntCloned.MLeader;
                }
            }

            return typeClonedEnt;
        }

        /// <summary>
        ///     Retrieves the Part (from PartManager) associated to the specified DwgLayer. If the parameter supplied is an
        ///     annotation prt are the same as DwgLayer counterpart
        /// </summary>
        /// <param name="idLay">OdDbObjectId of the DwgLayer</param>
        /// <returns></returns>
        private Part GetOverrulesPartFromLayer(OdDbObjectId idLay)
        {
            // Same cached lookup as GetPrtFromLay: hits go into _layerMapDictionary, misses into
            // _layerNotAggrList.
            if (_layerNotAggrList.Contains(idLay))
                return null;
            Part prt;
            if (!_layerMapDictionary.TryGetValue(idLay, out prt))
            {
                var symbName = Qualenix.GetSymbolName(idLay);
                prt = _prtman.TopPrt.FindPartFromLayer(symbName);
                if (prt != null)
                    _layerMapDictionary[idLay] = prt;
                else
                    _layerNotAggrList.Add(idLay);
            }

            return prt;
        }

        private bool IsPartLayerToOverrule(OdDbObjectId idLay)
        {
            return GetOverrulesPartFromLayer(idLay) != null;
        }

        private bool IsPartLayerToOverrule(Part part)
        {
            return part != null;
        }

        /// <summary>
        ///     Create a material if not existing
        /// </summary>
        /// <param name="name"></param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <param name="db"></param>
        private static OdDbObjectId EnsureMaterial(string name, int r, int g, int b, OdDbDatabase db)
        {
            OdResult res = default(OdResult);
            // Returns null when the material dictionary cannot be opened, and the caller then
            // assigns no material.
            using (var materialsDictionary = db.getMaterialDictionaryId().OpenAs<OdDbDictionary>(OpenMode.kForRead))
            {
                if (materialsDictionary == null)
                    return null;
                var id = materialsDictionary.getAt(name, out res);
                // An existing material with this name is reused, so each name is created only once
                // per database.
                if (id != null &&
                    !Equals(id, OdDbObjectId.kNull) &&
                    res == OdResult.eOk)
                    return id;

                //Material not found, create
                materialsDictionary.upgradeOpen();
                var material = OdDbMaterial.createObject();
                material.setName(name);

                var color = new OdCmEntityColor();
                color.setRGB((byte) r, (byte) g, (byte) b);
                // The given RGB overrides both the diffuse and specular colours, and white is used
                // as ambient; the material is fully opaque with no refraction or
                // self-illumination.
                var mc = new OdGiMaterialColor();
                mc.setMethod(OdGiMaterialColor.Method.kOverride);
                mc.setFactor(1.0);
                mc.setColor(color);
                var mm = new OdGiMaterialMap();
                material.setDiffuse(mc, mm);
                var color2 = new OdCmEntityColor();
                color2.setRGB(255, 255, 255);
                var mc2 = new OdGiMaterialColor();
                mc2.setMethod(OdGiMaterialColor.Method.kOverride);
                mc2.setColor(color2);
                mc2.setFactor(1.0);
                material.setAmbient(mc2);
                material.setOpacity(1.0, mm);
                material.setRefraction(0.0, mm);
                var mm2 = new OdGiMaterialMap();
                material.setSpecular(mc, mm2);
                material.setSelfIllumination(0.0);
                material.setDescription("Spotlight reserved materials");
                material.setTranslucence(0.0);
                id = materialsDictionary.setAt(name, material);
                return id;
            }
        }

        private void AssignMaterial(OdGiCommonDraw wd, OdDbObjectId idMaterial)
        {
            // The id is opened as a material first, so an id that does not resolve to a material
            // assigns nothing.
            using (var material = idMaterial.OpenAs<OdDbMaterial>(OpenMode.kForRead))
            {
                if (material != null)
                    wd.subEntityTraits().setMaterial(material.id());
            }
        }

        /// <summary>
        ///     Create a CmColor based spotlight material (purple or blue) based on what color is passed, speed up the process if
        ///     already created
        /// </summary>
        /// <param name="wd">The Draw object</param>
        /// <param name="paintColor">The CmColor</param>
        private void SetSpotlightMaterial(OdGiCommonDraw wd, OdCmColor paintColor)
        {
            // Only the two spotlight colours have materials; part colour indexes and faded colours
            // get no material here.
            if (paintColor == _spotlightColor)
            {
                var spotlightMaterialId = EnsureMaterial("SpotlightPurple", 240, 191, 255, _tdDatabase);
                if (spotlightMaterialId != null)
                    AssignMaterial(wd, spotlightMaterialId);
            }
            else if (paintColor == _spotlightColorChildren)
            {
                var spotlightMaterialIdChildren = EnsureMaterial("SpotlightBlue", 170, 213, 255, _tdDatabase);
                if (spotlightMaterialIdChildren != null)
                    AssignMaterial(wd, spotlightMaterialIdChildren);
            }
        }

        private OdDbEntity CloneEntityIfRequired(OdDbEntity pEnt, TypeEntCloned typeClonedEnt)
        {
            // Returns null for NoToClone, telling the caller to colour the original through the
            // draw traits.
            if (typeClonedEnt == TypeEntCloned.NoToClone)
                return null;

            var idEnt = pEnt.objectId();
            OdDbEntity clonedEnt;
            _mappaCloniSpotlight.TryGetValue(idEnt, out clonedEnt);


            // An existing clone is refreshed from the current source with copyFrom, so edits to
            // the entity appear on the next redraw without a new clone.
            if (clonedEnt != null)
            {
                clonedEnt.copyFrom(pEnt);
                return clonedEnt;
            }

            // Colours are always set on the clone, so the entity stored in the database keeps its
            // own colour.
            clonedEnt = (OdDbEntity) pEnt.clone();
            _mappaCloniSpotlight[idEnt] = clonedEnt;
            return clonedEnt;
        }

        /// <summary>
        ///     Avoid tables to be flow up or down because of color changing
        /// </summary>
        /// <param name="asEnt"></param>
        private void DisableTableBreak(OdDbEntity asEnt)
        {
            var tbl = OdDbTable.cast(asEnt);
            if (tbl == null)
                return;

            var layout = false;
            var flowUp = false;
            // Layout and flow direction for the table style are obtained from the Lua script by
            // style name.
            using (var tabStyle = OdDbTableStyle.cast(tbl.tableStyle().safeOpenObject(OpenMode.kForRead)))
            {
                LuaService.LuaCallEvtLinLumTab(tabStyle.getName(), out layout, out flowUp);
            }

            // A break counts as active only when breaking is enabled and the first break height is
            // within _tolerance of zero.
            var breakEnable = tbl.isBreakEnabled() && Math.Abs(tbl.breakHeight(0)) < _tolerance;
            if (!(layout || breakEnable))
                return; //nothing to do
            //Enter in write
            var wasWriteEnable = tbl.isWriteEnabled();
            if (!wasWriteEnable)
                tbl.upgradeOpen();
            if (tbl.isWriteEnabled())
            {
                if (breakEnable)
                    tbl.enableBreak(false);
                // Flow direction is written only when it differs from the one requested,
                // bottom-to-top when flowUp is set and top-to-bottom otherwise.
                if (layout && !Equals(tbl.flowDirection(), flowUp ? FlowDirection.kBtoT : FlowDirection.kTtoB))
                    tbl.setFlowDirection(flowUp ? FlowDirection.kBtoT : FlowDirection.kTtoB);
                if (!wasWriteEnable)
                    tbl.downgradeOpen();
            }
        }

        #endregion
        
        #region Draw Functions to Overrule

        /// <summary>
        /// Returns the clone to draw in place of the subject, or null to draw the subject itself
        /// after any trait changes; it also updates _paintColor and _keepColor for the entities
        /// that follow.
        /// </summary>
        public virtual OdDbEntity PrepareForRedraw(OdGiDrawable pSubject, OdGiCommonDraw wd)
        {
            if (_tdDatabase == null || _prtman == null || pSubject == null)
                return null;
            var pEnt = OdDbEntity.cast(pSubject);
            if (pEnt == null)
                return null;
            var db = pEnt.database();
            if (db == null)
                return null;

            // With no spotlight, fading or transparency, nothing changes, and nested entities are
            // told not to inherit a colour.
            if (!IsSpotlightActive() && !IsFadingActive() && !IsTransparencyActive())
            {
                _keepColor = true;
                return null;
            }
            var typeName = pEnt.GetType().Name;
            if (typeName == "OdDbBlockReference")
            {
                var br = OdDbBlockReference.cast(pEnt);
                if (br != null)
                {
                    // Block references whose block name is empty are drawn unchanged, and
                    // _keepColor is left as it was.
                    using (var id = br.blockTableRecord())
                    {
                        var blockName = Qualenix.GetSymbolName(id);
                        if (string.IsNullOrEmpty(blockName))
                            return null;
                    }
                }
            }
            if (typeName == "OdDbTable")
                DisableTableBreak(pEnt);

            var topLevelEntity = IsTopLevelEntity(pEnt);
            var idLay = GetLayerIdFromEnt(pEnt);
            // Top-level entities on the current layer are never overruled.
            var isL0 = idLay.IsEqual(_tdDatabase.getCLAYER());
            if (topLevelEntity && isL0)
            {
                _keepColor = true;
                return null;
            }
            if (IsTransparencyActive())
            {
                // Transparency applies to every entity that reaches this point, before part
                // checks; if it is the only effect active, drawing stops here.
                UpdateTransparencyFactor();
                wd.subEntityTraits().setTransparency(_trans);
                if (!IsSpotlightActive() && !IsSpotlightChildrenActive() && !IsFadingActive())
                {
                    _keepColor = true;
                    return null;
                }
            }

            OdDbEntity cloned = null;
            // Top-level entities decide the colour; entities below model space reuse it further
            // down.
            if (topLevelEntity)
            {
                var prt = GetOverrulesPartFromLayer(idLay);
                // Entities on layers with no part are drawn unchanged and stop colour inheritance.
                if (!IsPartLayerToOverrule(prt))
                {
                    _keepColor = true;
                    return null;
                }
                // Fading derives the colour from the entity's own colour; otherwise it comes from
                // the locked-layer list, the cache or the part.
                _paintColor = IsFadingActive() ? EntColor2Fading(pEnt) : Ent2Color(prt, idLay);
                if (_paintColor != null)
                {
                    var typeClonedEnt = GetEntityToCloneType(pEnt, typeName);
                    cloned = CloneEntityIfRequired(pEnt, typeClonedEnt);
                    if (cloned != null)
                    {
                        // Solids and regions are shaded through materials rather than a colour
                        // index: the clone gets the ByLayer material and the draw gets the
                        // matching spotlight material.
                        if (typeClonedEnt == TypeEntCloned.Solid3D ||
                            typeClonedEnt == TypeEntCloned.Region)
                        {
                            cloned.setMaterial(_tdDatabase.byLayerMaterialId());
                            SetSpotlightMaterial(wd, _paintColor);
                        }
                        else
                            QsSetColorIndex(cloned, typeClonedEnt, _paintColor);
                    }
                    else if (IsEntityToColorOrColorAnnotations(pEnt))
                        wd.subEntityTraits().setTrueColor(_paintColor.entityColor());

                    // Lets the following non-top-level entities reuse _paintColor through the
                    // branch below.
                    _keepColor = false; // Because color process is to be executed
                }
            }
            else if (!_keepColor && _paintColor != null)
            {
                // Entities below model space use the colour left by the latest top-level entity.
                var typeClonedEnt = GetEntityToCloneType(pEnt, typeName);
                cloned = CloneEntityIfRequired(pEnt, typeClonedEnt);
                if (cloned == null)
                {
                    if (IsEntityToColorOrColorAnnotations(pEnt))
                        wd.subEntityTraits().setTrueColor(_paintColor.entityColor());
                }
                else
                {
                    if (typeClonedEnt == TypeEntCloned.Solid3D ||
                        typeClonedEnt == TypeEntCloned.Region)
                    {
                        // Nested solids and regions take the database's ByLayer material and the
                        // paint colour's index on the traits, as well as the clone colour set
                        // below.
                        var matBy = _tdDatabase.byLayerMaterialId();
                        if (matBy != null)
                            AssignMaterial(wd, matBy);
                        wd.subEntityTraits().setColor(_paintColor.colorIndex());
                    }
                    QsSetColorIndex(cloned, typeClonedEnt, _paintColor);
                }
            }
            return cloned;
        }

        /// <summary>
        ///     Predraw override (can be used to skip draw from cad parameters)
        /// </summary>
        /// <param name="pOverruledSubject"></param>
        /// <returns></returns>
        public override bool isApplicable(OdRxObject pOverruledSubject)
        {
            // Any entity the overrule is registered for is overruled unless SkipReColorSpLight is
            // set.
            return !SkipReColorSpLight;
        }

        public override bool worldDraw(OdGiDrawable pSubject, OdGiWorldDraw wd)
        {
            // When PrepareForRedraw returns null, the original subject is drawn with whatever
            // traits it set.
            var asEntToRedraw = PrepareForRedraw(pSubject, wd);
            return base.worldDraw(asEntToRedraw ?? pSubject, wd);
        }

        public override void viewportDraw(OdGiDrawable pSubject, OdGiViewportDraw wd)
        {
            // Same path as worldDraw for viewport-dependent drawing.
            var asEntToRedraw = PrepareForRedraw(pSubject, wd);
            base.viewportDraw(asEntToRedraw ?? pSubject, wd);
            return;            
        }
        #endregion

    }
}
