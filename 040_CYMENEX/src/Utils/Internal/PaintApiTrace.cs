/*
 * Reports uses of painting APIs that are discouraged or unsupported. Each public entry point tags
 * an API with a severity and a message and passes them to Assert. Assert then does nothing, writes
 * a trace event or throws, depending on the diagnostics level set through SetLevel, which an
 * optional resolver may change per API name. Mute and MuteWhenNotCritical wrap an exception that
 * already exists and decide whether it propagates.
 */
using CYMENEX.Utils.Diagnostics;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Utils.Enums;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace CYMENEX.Utils.Internal {
    public sealed class PaintApiTrace {
        /// <summary>
        /// Values of 100 and above are version-bound; IsCompatible uses how far such a value lies
        /// above 100.
        /// </summary>
        enum ApiLevel {
            Normal = 0,
            Critical = 1,
            NotRecommended = 2,
            NoApplicableInLatestVersions = 100,
            NoApplicableInLatestVersionsSince182 = 104
        }
        const string UnsupportedAPIDetected = "Unsupported API detected: ";
        public const string NotOperationalAPI = "This member is not recommended to use in DPI-aware applications and applications that utilize DirectX rendering.";
        public const string ConsiderUsingGraphicsCache = "Use the method overload that takes a GraphicsCache object as a parameter.";
        public const string UnsupportedColorDetected = "This Appearance property is set for a skin-painted UI element, and had no effect in versions prior to 18.2.";
        public const string DeprecatedClassicStyleDetected = "Classic styles are deprecated. See this announcement for details: [WinForms Deprecation Notice — Classic Visual Styles](winforms-deprecate-classic-visual-styles.aspx)";
        /// <summary>
        /// Null means the default value of PaintApiDiagnosticsLevel.
        /// </summary>
        static PaintApiDiagnosticsLevel? traceLevel;
        static PaintApiTraceLevelResolver traceLevelResolver;
        static TraceSource traceSource;

        internal static void SetLevel(PaintApiDiagnosticsLevel level, PaintApiTraceLevelResolver resolver) {
            traceLevel = level;
            traceLevelResolver = resolver;
        }
        public static void NotRecommended(string api, string recommendations) {
            Assert(ApiLevel.NotRecommended, api, recommendations ?? string.Empty);
        }
        public static void Critical(string api, string recommendations = null) {
            Assert(ApiLevel.Critical, api, recommendations ?? string.Empty);
        }
        /// <summary>
        /// The exception escapes only at the Throw level, where Assert rethrows it and the catch
        /// rethrows again. At every other level, including the explicit throw below, it is caught
        /// and swallowed, after Assert has traced it.
        /// </summary>
        public static void MuteWhenNotCritical(string api, Exception exception) {
            var actualTraceLevel = EnsureActualTraceLevel(api);
            try {
                Assert(actualTraceLevel, ApiLevel.Critical, api, exception.Message, exception);
                if(actualTraceLevel < PaintApiDiagnosticsLevel.NotRecommendedOnly) {
                    throw exception;
                }
            } catch {
                if(actualTraceLevel == PaintApiDiagnosticsLevel.Throw) throw;
            }
        }
        /// <summary>
        /// Returns true only at the Throw level, because only there does Assert throw when given an
        /// exception. Otherwise it returns false, after tracing an Error unless diagnostics are
        /// disabled.
        /// </summary>
        public static bool Mute(string api, Exception exception) {
            var actualTraceLevel = EnsureActualTraceLevel(api);
            try {
                Assert(actualTraceLevel, ApiLevel.Critical, api, exception.Message, exception);
                return false;
            } catch {
                return true;
            }
        }
        public static void NotRecommendedBecauseOfGraphics(string api) {
            Assert(ApiLevel.NotRecommended, api, ConsiderUsingGraphicsCache);
        }
        public static void NotRecommendedBecauseOfSkinPainting(string api) {
            Assert(ApiLevel.NoApplicableInLatestVersionsSince182, api, UnsupportedColorDetected);
        }
        public static void NotRecommendedBecauseOfClassicStyleDeprecation(string api) {
            Assert(ApiLevel.NotRecommended, api, DeprecatedClassicStyleDetected);
        }
        public static void CriticalBecauseOfGraphics(string api) {
            Assert(ApiLevel.Critical, api, $"{NotOperationalAPI} {ConsiderUsingGraphicsCache}");
        }
        /// <summary>
        /// With DirectX painting on, the API is critical. Otherwise it is only not recommended, and
        /// the default message then leaves out the DPI and DirectX note.
        /// </summary>
        public static void CriticalWhenDirectX(string api, string recommendations = null) {
            if(DirectXProvider.UseDirectXPaint == DefaultBoolean.True) {
                Assert(ApiLevel.Critical, api, recommendations ?? $"{NotOperationalAPI} {ConsiderUsingGraphicsCache}");
            }else {
                Assert(ApiLevel.NotRecommended, api, recommendations ?? ConsiderUsingGraphicsCache);
            }
        }
        static void Assert(ApiLevel apiLevel, string api, string recommendations) {
            Assert(EnsureActualTraceLevel(api), apiLevel, api, recommendations, null);
        }
        /// <summary>
        /// At Throw, an Error is traced first, and then the level decides: a given exception is
        /// rethrown; a version-bound level traces a Warning and returns if compatible, or else
        /// throws WarningException; NotRecommended throws WarningException; Critical throws
        /// NotSupportedException; Normal only traces. At Trace, Critical gives Error,
        /// NotRecommended gives Warning, and version-bound levels give Information or Warning. At
        /// any other level except Disable, only Critical is traced.
        /// </summary>
        static void Assert(PaintApiDiagnosticsLevel actualTraceLevel, ApiLevel apiLevel, string api, string recommendations, Exception exception) {
            if(actualTraceLevel == PaintApiDiagnosticsLevel.Disable) {
                return;
            }
            if(actualTraceLevel == PaintApiDiagnosticsLevel.Throw) {
                Trace(apiLevel, api, TraceEventType.Error);
                if(exception != null) {
                    throw exception;
                }
                if(apiLevel >= ApiLevel.NoApplicableInLatestVersions) {
                    if(IsCompatible(apiLevel)) {
                        Trace(apiLevel, api, TraceEventType.Warning);
                        return;
                    }
                    throw new WarningException($"{UnsupportedAPIDetected}{api}. {recommendations}");
                }
                if(apiLevel == ApiLevel.NotRecommended) {
                    throw new WarningException($"{UnsupportedAPIDetected}{api}. {recommendations}");
                }
                if(apiLevel == ApiLevel.Critical) {
                    throw new NotSupportedException($"{UnsupportedAPIDetected}{api}. {recommendations}");
                }
            }else if(actualTraceLevel == PaintApiDiagnosticsLevel.Trace) {
                if(apiLevel == ApiLevel.Critical) {
                    Trace(apiLevel, api, TraceEventType.Error);
                }
                if(apiLevel == ApiLevel.NotRecommended) {
                    Trace(apiLevel, api, TraceEventType.Warning);
                }
                if(apiLevel >= ApiLevel.NoApplicableInLatestVersions) {
                    Trace(apiLevel, api, IsCompatible(apiLevel) ? TraceEventType.Information : TraceEventType.Warning);
                }
            }else if(apiLevel == ApiLevel.Critical) {
                Trace(apiLevel, api, TraceEventType.Error);
            }
        }
        /// <summary>
        /// For NoApplicableInLatestVersionsSince182 the offset is 104-100=4, so it is compatible
        /// when the compatibility mode's integer value is below 4, for example 2.
        /// </summary>
        static bool IsCompatible(ApiLevel apiLevel) {
            int compatible = (int)WindowsFormsSettings.DefaultSettingsCompatibilityMode;
            return apiLevel - ApiLevel.NoApplicableInLatestVersions > compatible;
        }
        /// <summary>
        /// The event id is the ApiLevel number and the message is only the API name. The source is
        /// created on first use with SourceLevels.Warning, so its switch filters out Information
        /// events.
        /// </summary>
        static void Trace(ApiLevel apiLevel, string api, TraceEventType eventType) {
            if(traceSource == null)
                traceSource = new TraceSource("CYMENEX Paint API", SourceLevels.Warning);
            traceSource.TraceEvent(eventType, (int)apiLevel, api);
        }
        /// <summary>
        /// The resolver gets the configured level and the API name and may return another level.
        /// Without a resolver, the configured level is used unchanged.
        /// </summary>
        static PaintApiDiagnosticsLevel EnsureActualTraceLevel(string api) {
            var resolver = traceLevelResolver;
            if(resolver == null)
                resolver = (level, name) => EnsureActualTraceLevel();
            return resolver.Invoke(traceLevel ?? default, api);
        }
        static PaintApiDiagnosticsLevel EnsureActualTraceLevel() {
            return traceLevel ?? default;
        }
    }
}
