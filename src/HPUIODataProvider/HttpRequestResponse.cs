/*
 * Translates HTTP status codes from two platform HTTP stacks, and three-digit code strings from
 * the USB path, into one shared ResponseStatus enum. It also turns device supply-state strings
 * into members of the same enum. The three Set methods return nothing: each writes its result into
 * the static Status property, and the two enum-based ones also write ResponseCode, so a caller
 * reads those properties after the call. Because the state is static, each call overwrites what
 * the previous call left there. GetConsumableState instead returns its result and leaves the
 * shared properties alone.
 */
using System;

namespace HPUIODataProvider
{
    /// <summary>
    /// The class holds no instance state; Status, ResponseCode and Uri are single process-wide
    /// slots. Because Status is a non-nullable enum, it reads as Continue before any Set method has
    /// run, not as None. Continue is the first member and so has the underlying value 0, which is
    /// the enum default.
    /// </summary>
    public static class HttpRequestResponse
    {
        /// <summary>
        /// Response Status
        /// </summary>
        public static ResponseStatus Status { get; set; }

        /// <summary>
        /// Response Code
        /// </summary>
        public static string ResponseCode { get; set; }

        /// <summary>
        /// No method in this class assigns Uri; it keeps whatever value code outside these methods
        /// gives it, and it stays null until then.
        /// </summary>
        public static string Uri { get; set; }

        /// <summary>
        /// Possible Response Statuses Depending On The Data Source
        /// </summary>
        public enum ResponseStatus
        {
            /// <summary>
            /// Members take their integer values from declaration order, not from HTTP numbers.
            /// Continue is 0 and SwitchingProtocols is 1, so casting a ResponseStatus to int never
            /// yields the HTTP code; ResponseCode carries that number as a string instead. Adding a
            /// member anywhere but the end shifts the value of every later member.
            /// </summary>
            Continue, // 1XX
            SwitchingProtocols, // 1XX

            /// <summary>
            /// The Set methods map the 2XX codes 200 through 206 to these seven members. The
            /// Windows.Web.Http path also handles 207, 208 and 226, which use members declared
            /// further down, after None.
            /// </summary>
            OK, // 2XX
            Created, // 2XX
            Accepted, // 2XX
            NonAuthoritativeInformation, // 2XX
            NoContent, // 2XX
            ResetContent, // 2XX
            PartialContent, // 2XX

            /// <summary>
            /// Several 3XX codes have two members here, and the source path decides which one
            /// Status gets. For 300, the System.Net and USB paths set Ambiguous, while the
            /// Windows.Web.Http path sets MultipleChoices. Code that checks Status for a redirect
            /// therefore has to test both members of a pair.
            /// </summary>
            Ambiguous, // 3XX
            MultipleChoices, // 3XX
            /// <summary>
            /// For 301, the System.Net and USB paths set Moved, and the Windows.Web.Http path sets
            /// MovedPermanently.
            /// </summary>
            Moved, // 3XX
            MovedPermanently, // 3XX
            Found, // 3XX  
            Redirect, // 3XX
            /// <summary>
            /// For 303, the System.Net and USB paths set RedirectMethod, and the Windows.Web.Http
            /// path sets SeeOther.
            /// </summary>
            RedirectMethod, // 3XX
            SeeOther, // 3XX
            NotModified, // 3XX
            UseProxy, // 3XX
            /// <summary>
            /// Only the System.Net and USB paths produce Unused, from code 306. The
            /// Windows.Web.Http switch has no 306 case, so 306 from that path falls to its default
            /// branch.
            /// </summary>
            Unused, // 3XX
            /// <summary>
            /// For 307, the System.Net and USB paths set RedirectKeepVerb, and the Windows.Web.Http
            /// path sets TemporaryRedirect.
            /// </summary>
            RedirectKeepVerb, // 3XX
            TemporaryRedirect, // 3XX

            /// <summary>
            /// All three Set methods share the 4XX members from BadRequest through
            /// ExpectationFailed, covering 400 to 417, and UpgradeRequired for 426. The other 4XX
            /// members are declared after None and only the Windows.Web.Http path reaches them.
            /// </summary>
            BadRequest, // 4XX
            Unauthorized, // 4XX
            PaymentRequired, // 4XX
            Forbidden, // 4XX
            NotFound, // 4XX
            MethodNotAllowed, // 4XX
            NotAcceptable, // 4XX
            ProxyAuthenticationRequired, // 4XX
            RequestTimeout, // 4XX
            Conflict, // 4XX
            Gone, // 4XX
            LengthRequired, // 4XX
            PreconditionFailed, // 4XX
            RequestEntityTooLarge, // 4XX
            RequestUriTooLong, // 4XX
            UnsupportedMediaType, // 4XX
            RequestedRangeNotSatisfiable, // 4XX
            ExpectationFailed, // 4XX
            UpgradeRequired, // 4XX

            /// <summary>
            /// All three Set methods map 500 through 505 to these six members. Higher 5XX codes
            /// have members further down, and only the Windows.Web.Http path reaches them.
            /// </summary>
            InternalServerError, // 5XX
            NotImplemented, // 5XX
            BadGateway, // 5XX
            ServiceUnavailable, // 5XX
            GatewayTimeout, // 5XX
            HttpVersionNotSupported, // 5XX

            /// <summary>
            /// None sits after the 5XX block, so its underlying value is not 0 and it is not the
            /// enum default. It comes only from Windows.Web.Http code 0, and from
            /// GetConsumableState when no string matches.
            /// </summary>
            None, // 0 None **NOT VALID RESPONSE STATUS**
            /// <summary>
            /// These members come after None, so their numbers follow it. Only
            /// SetWindowsWebHttpStatusCode assigns any of them. The System.Net and USB setters send
            /// these same codes, for example 429, to DeviceCommunicationError.
            /// </summary>
            Processing, // 1XX
            MultiStatus, // 2XX
            AlreadyReported, // 2XX
            IMUsed, // 2XX
            PermanentRedirect, // 3XX
            UnprocessableEntity, // 4XX
            Locked, // 4XX
            FailedDependency, // 4XX
            PreconditionRequired, // 4XX
            TooManyRequests, // 4XX
            RequestHeaderFieldsTooLarge, // 4XX
            VariantAlsoNegotiates, // 5XX
            InsufficientStorage, // 5XX
            LoopDetected, // 5XX
            NotExtended, // 5XX
            NetworkAuthenticationRequired, // 5XX

            /// <summary>
            /// This member is the default branch of all three Set methods. Any input code without
            /// its own case ends here, whether it is a real HTTP code such as 418 or a value that
            /// is not an HTTP code at all.
            /// </summary>
            DeviceCommunicationError,

            InformationNotAvailable,
            CdmElementNotAvailable,
            XmlNodeDoesNotExist,
            InvalidXml,
            XmlParsingException,
            CdmNotSupported,

            /// <summary>
            /// These members match, character for character, the lower-camel-case strings that
            /// GetConsumableState accepts. An exact incoming string such as "veryLow" returns the
            /// member of the same name.
            /// </summary>
            antiTheftEnabledSupply,
            consumableForAnotherPrinter,
            counterfeitBlack,
            counterfeitColor,
            defectiveMemory,
            degrading,
            empty,
            expired,
            failed,
            fair,
            faulty,
            genuineHP,
            /// <summary>
            /// GetConsumableState compares against this exact spelling, "geniuneHPUnsupported". An
            /// incoming string spelled any other way does not reach this member and returns None.
            /// </summary>
            geniuneHPUnsupported,
            improperOrientationInTray,
            incompatibleConsumable,
            incorrectConsumable,
            incorrectFillLevel,
            incorrectRegion,
            inkLowToStartUp,
            inserted,
            invalidStatus,
            inWrongSlot,
            leaking,
            low,
            mediaPrompt,
            midJobReserveMode,
            misinstalled,
            missing,
            missingMemory,
            nearAltered,
            nearExpired,
            newGenuineHP,
            nonHP,
            /// <summary>
            /// The member ok is distinct from OK above. GetConsumableState returns ok for the
            /// supply string "ok", while the Set methods produce OK for HTTP 200, so a check
            /// against one never matches the other.
            /// </summary>
            ok,
            pendingRemove,
            pendingReplace,
            pendingReseat,
            refilled,
            refilledBlack,
            refilledColor,
            reserveMode,
            sehoAtInsertion,
            shaidElectricalFailure,
            shaidFailure,
            sharedAddressError,
            subscriptionConsumableNeedsEnrollment,
            subscriptionConsumableTemporaryUsageAllowed,
            supplyUpgradeSuccess,
            supplyUpgradeFailed,
            trialConsumableRejected,
            unknown,
            unsupported,
            upgradableSupply,
            veryLow,
            used,
            wornOut,

            // Faceplate Alerts
            safeStopMode,
            /// <summary>
            /// In this group and the next, the enum members begin with a lowercase letter, but
            /// GetConsumableState matches input strings that begin with an uppercase letter. For
            /// example, "InWrongSlotError" maps to inWrongSlotError, while "inWrongSlotError"
            /// returns None. safeStopMode is the one member in this group whose input string is
            /// lowercase.
            /// </summary>
            inWrongSlotError,
            sehoAtInsertionError,
            /// <summary>
            /// The matching input string keeps this same spelling, "IncompatibleEror", apart from
            /// the capital first letter.
            /// </summary>
            incompatibleEror,
            notForwardCompatibleError,
            shaidElectricalFailureError,
            startUpRoutineFailedError,
            startUpRoutineFailedAlteredError,
            cartridgeFailureError,
            missingError,
            alteredCartridgeUsedForStartUpError,
            /// <summary>
            /// The matching input string is "SubscrpitonSupplyInstalledEarlyError", spelled exactly
            /// as this member with a capital first letter.
            /// </summary>
            subscrpitonSupplyInstalledEarlyError,
            subscriptionSupplyNotAllowedError,
            unauthorizedError,
            usedNewCartridgeForStartupWarning,
            nonHpSupplyError,
            inkSubNoRtpError,
            safeStopError,

            // Alert states used for Mobile Suite Connect
            inReserveModeWarning,
            /// <summary>
            /// As with the faceplate group, each input string here starts with a capital letter.
            /// For example, "LowInform" returns lowInform, and "lowInform" returns None.
            /// </summary>
            lowInform,
            refilledInform,
            maxTrialsReachedError,
            singleCartridgeModeInform,
            unknownWarning,
            unknownError,
            veryLowError,
            veryLowWarning,
        }

        /// <summary>
        /// Method For Setting Windows Web HTTP Status Codes
        /// </summary>
        /// <param name="httpStatusCode"></param>
        internal static void SetWindowsWebHttpStatusCode(Windows.Web.Http.HttpStatusCode httpStatusCode)
        {
            // Each case sets both properties together, ResponseCode as a literal string of the
            // HTTP number. After any call, the two properties therefore describe the same
            // response, except in the default branch, where Status is generic.
            switch (httpStatusCode)
            {
                // Windows.Web.Http has a None member with value 0, and this path maps it to
                // ResponseStatus.None and "0". The System.Net setter has no such case and sends 0
                // to DeviceCommunicationError instead.
                case Windows.Web.Http.HttpStatusCode.None:
                    Status = ResponseStatus.None;
                    ResponseCode = "0";
                    break;
                case Windows.Web.Http.HttpStatusCode.Continue:
                    Status = ResponseStatus.Continue;
                    ResponseCode = "100";
                    break;
                case Windows.Web.Http.HttpStatusCode.SwitchingProtocols:
                    Status = ResponseStatus.SwitchingProtocols;
                    ResponseCode = "101";
                    break;
                // Code 102 is handled only here. Neither other setter has a case for it.
                case Windows.Web.Http.HttpStatusCode.Processing:
                    Status = ResponseStatus.Processing;
                    ResponseCode = "102";
                    break;
                case Windows.Web.Http.HttpStatusCode.OK:
                    Status = ResponseStatus.OK;
                    ResponseCode = "200";
                    break;
                case Windows.Web.Http.HttpStatusCode.Created:
                    Status = ResponseStatus.Created;
                    ResponseCode = "201";
                    break;
                case Windows.Web.Http.HttpStatusCode.Accepted:
                    Status = ResponseStatus.Accepted;
                    ResponseCode = "202";
                    break;
                case Windows.Web.Http.HttpStatusCode.NonAuthoritativeInformation:
                    Status = ResponseStatus.NonAuthoritativeInformation;
                    ResponseCode = "203";
                    break;
                case Windows.Web.Http.HttpStatusCode.NoContent:
                    Status = ResponseStatus.NoContent;
                    ResponseCode = "204";
                    break;
                case Windows.Web.Http.HttpStatusCode.ResetContent:
                    Status = ResponseStatus.ResetContent;
                    ResponseCode = "205";
                    break;
                case Windows.Web.Http.HttpStatusCode.PartialContent:
                    Status = ResponseStatus.PartialContent;
                    ResponseCode = "206";
                    break;
                // Codes 207, 208 and 226 are mapped only on this path.
                case Windows.Web.Http.HttpStatusCode.MultiStatus:
                    Status = ResponseStatus.MultiStatus;
                    ResponseCode = "207";
                    break;
                case Windows.Web.Http.HttpStatusCode.AlreadyReported:
                    Status = ResponseStatus.AlreadyReported;
                    ResponseCode = "208";
                    break;
                case Windows.Web.Http.HttpStatusCode.IMUsed:
                    Status = ResponseStatus.IMUsed;
                    ResponseCode = "226";
                    break;
                // This path sets MultipleChoices for 300. The other two setters set Ambiguous for
                // the same number, so Status differs with the source while ResponseCode is "300"
                // either way.
                case Windows.Web.Http.HttpStatusCode.MultipleChoices:
                    Status = ResponseStatus.MultipleChoices;
                    ResponseCode = "300";
                    break;
                // This path sets MovedPermanently where the System.Net and USB paths set Moved.
                case Windows.Web.Http.HttpStatusCode.MovedPermanently:
                    Status = ResponseStatus.MovedPermanently;
                    ResponseCode = "301";
                    break;
                case Windows.Web.Http.HttpStatusCode.Found:
                    Status = ResponseStatus.Found;
                    ResponseCode = "302";
                    break;
                // This path sets SeeOther where the other two set RedirectMethod.
                case Windows.Web.Http.HttpStatusCode.SeeOther:
                    Status = ResponseStatus.SeeOther;
                    ResponseCode = "303";
                    break;
                case Windows.Web.Http.HttpStatusCode.NotModified:
                    Status = ResponseStatus.NotModified;
                    ResponseCode = "304";
                    break;
                case Windows.Web.Http.HttpStatusCode.UseProxy:
                    Status = ResponseStatus.UseProxy;
                    ResponseCode = "305";
                    break;
                // This path sets TemporaryRedirect where the other two set RedirectKeepVerb.
                case Windows.Web.Http.HttpStatusCode.TemporaryRedirect:
                    Status = ResponseStatus.TemporaryRedirect;
                    ResponseCode = "307";
                    break;
                // Code 308 has a case only in this setter. The System.Net setter sends 308 to its
                // default branch.
                case Windows.Web.Http.HttpStatusCode.PermanentRedirect:
                    Status = ResponseStatus.PermanentRedirect;
                    ResponseCode = "308";
                    break;
                case Windows.Web.Http.HttpStatusCode.BadRequest:
                    Status = ResponseStatus.BadRequest;
                    ResponseCode = "400";
                    break;
                case Windows.Web.Http.HttpStatusCode.Unauthorized:
                    Status = ResponseStatus.Unauthorized;
                    ResponseCode = "401";
                    break;
                case Windows.Web.Http.HttpStatusCode.PaymentRequired:
                    Status = ResponseStatus.PaymentRequired;
                    ResponseCode = "402";
                    break;
                case Windows.Web.Http.HttpStatusCode.Forbidden:
                    Status = ResponseStatus.Forbidden;
                    ResponseCode = "403";
                    break;
                case Windows.Web.Http.HttpStatusCode.NotFound:
                    Status = ResponseStatus.NotFound;
                    ResponseCode = "404";
                    break;
                case Windows.Web.Http.HttpStatusCode.MethodNotAllowed:
                    Status = ResponseStatus.MethodNotAllowed;
                    ResponseCode = "405";
                    break;
                case Windows.Web.Http.HttpStatusCode.NotAcceptable:
                    Status = ResponseStatus.NotAcceptable;
                    ResponseCode = "406";
                    break;
                case Windows.Web.Http.HttpStatusCode.ProxyAuthenticationRequired:
                    Status = ResponseStatus.ProxyAuthenticationRequired;
                    ResponseCode = "407";
                    break;
                case Windows.Web.Http.HttpStatusCode.RequestTimeout:
                    Status = ResponseStatus.RequestTimeout;
                    ResponseCode = "408";
                    break;
                case Windows.Web.Http.HttpStatusCode.Conflict:
                    Status = ResponseStatus.Conflict;
                    ResponseCode = "409";
                    break;
                case Windows.Web.Http.HttpStatusCode.Gone:
                    Status = ResponseStatus.Gone;
                    ResponseCode = "410";
                    break;
                case Windows.Web.Http.HttpStatusCode.LengthRequired:
                    Status = ResponseStatus.LengthRequired;
                    ResponseCode = "411";
                    break;
                case Windows.Web.Http.HttpStatusCode.PreconditionFailed:
                    Status = ResponseStatus.PreconditionFailed;
                    ResponseCode = "412";
                    break;
                case Windows.Web.Http.HttpStatusCode.RequestEntityTooLarge:
                    Status = ResponseStatus.RequestEntityTooLarge;
                    ResponseCode = "413";
                    break;
                case Windows.Web.Http.HttpStatusCode.RequestUriTooLong:
                    Status = ResponseStatus.RequestUriTooLong;
                    ResponseCode = "414";
                    break;
                case Windows.Web.Http.HttpStatusCode.UnsupportedMediaType:
                    Status = ResponseStatus.UnsupportedMediaType;
                    ResponseCode = "415";
                    break;
                case Windows.Web.Http.HttpStatusCode.RequestedRangeNotSatisfiable:
                    Status = ResponseStatus.RequestedRangeNotSatisfiable;
                    ResponseCode = "416";
                    break;
                case Windows.Web.Http.HttpStatusCode.ExpectationFailed:
                    Status = ResponseStatus.ExpectationFailed;
                    ResponseCode = "417";
                    break;
                // Codes 422, 423, 424, 428, 429 and 431 get named statuses only on this path.
                case Windows.Web.Http.HttpStatusCode.UnprocessableEntity:
                    Status = ResponseStatus.UnprocessableEntity;
                    ResponseCode = "422";
                    break;
                case Windows.Web.Http.HttpStatusCode.Locked:
                    Status = ResponseStatus.Locked;
                    ResponseCode = "423";
                    break;
                case Windows.Web.Http.HttpStatusCode.FailedDependency:
                    Status = ResponseStatus.FailedDependency;
                    ResponseCode = "424";
                    break;
                case Windows.Web.Http.HttpStatusCode.UpgradeRequired:
                    Status = ResponseStatus.UpgradeRequired;
                    ResponseCode = "426";
                    break;
                case Windows.Web.Http.HttpStatusCode.PreconditionRequired:
                    Status = ResponseStatus.PreconditionRequired;
                    ResponseCode = "428";
                    break;
                case Windows.Web.Http.HttpStatusCode.TooManyRequests:
                    Status = ResponseStatus.TooManyRequests;
                    ResponseCode = "429";
                    break;
                case Windows.Web.Http.HttpStatusCode.RequestHeaderFieldsTooLarge:
                    Status = ResponseStatus.RequestHeaderFieldsTooLarge;
                    ResponseCode = "431";
                    break;
                case Windows.Web.Http.HttpStatusCode.InternalServerError:
                    Status = ResponseStatus.InternalServerError;
                    ResponseCode = "500";
                    break;
                case Windows.Web.Http.HttpStatusCode.NotImplemented:
                    Status = ResponseStatus.NotImplemented;
                    ResponseCode = "501";
                    break;
                case Windows.Web.Http.HttpStatusCode.BadGateway:
                    Status = ResponseStatus.BadGateway;
                    ResponseCode = "502";
                    break;
                case Windows.Web.Http.HttpStatusCode.ServiceUnavailable:
                    Status = ResponseStatus.ServiceUnavailable;
                    ResponseCode = "503";
                    break;
                case Windows.Web.Http.HttpStatusCode.GatewayTimeout:
                    Status = ResponseStatus.GatewayTimeout;
                    ResponseCode = "504";
                    break;
                case Windows.Web.Http.HttpStatusCode.HttpVersionNotSupported:
                    Status = ResponseStatus.HttpVersionNotSupported;
                    ResponseCode = "505";
                    break;
                // Codes 506, 507, 508, 510 and 511 get named statuses only here. The other setters
                // stop at 505.
                case Windows.Web.Http.HttpStatusCode.VariantAlsoNegotiates:
                    Status = ResponseStatus.VariantAlsoNegotiates;
                    ResponseCode = "506";
                    break;
                case Windows.Web.Http.HttpStatusCode.InsufficientStorage:
                    Status = ResponseStatus.InsufficientStorage;
                    ResponseCode = "507";
                    break;
                case Windows.Web.Http.HttpStatusCode.LoopDetected:
                    Status = ResponseStatus.LoopDetected;
                    ResponseCode = "508";
                    break;
                case Windows.Web.Http.HttpStatusCode.NotExtended:
                    Status = ResponseStatus.NotExtended;
                    ResponseCode = "510";
                    break;
                case Windows.Web.Http.HttpStatusCode.NetworkAuthenticationRequired:
                    Status = ResponseStatus.NetworkAuthenticationRequired;
                    ResponseCode = "511";
                    break;
                // Any value without a case lands here. Status becomes the generic
                // DeviceCommunicationError, but ResponseCode keeps the real number, because the
                // enum is cast to its integer value. For example, a 418 response gives
                // DeviceCommunicationError with ResponseCode "418".
                default:
                    Status = ResponseStatus.DeviceCommunicationError;
                    ResponseCode = ((int)httpStatusCode).ToString();
                    break;
            }
        }

        /// <summary>
        /// Method for setting System.Net.Http status codes
        /// </summary>
        /// <param name="httpStatusCode"></param>
        internal static void SetSystemNetHttpStatusCode(System.Net.HttpStatusCode httpStatusCode)
        {
            // Same pattern as the Windows.Web.Http setter, but with fewer cases. There is no case
            // for 0, and none for codes above 426 in the 4XX range or above 505, so those reach
            // the default branch.
            switch (httpStatusCode)
            {
                case System.Net.HttpStatusCode.Continue:
                    Status = ResponseStatus.Continue;
                    ResponseCode = "100";
                    break;
                case System.Net.HttpStatusCode.SwitchingProtocols:
                    Status = ResponseStatus.SwitchingProtocols;
                    ResponseCode = "101";
                    break;
                case System.Net.HttpStatusCode.OK:
                    Status = ResponseStatus.OK;
                    ResponseCode = "200";
                    break;
                case System.Net.HttpStatusCode.Created:
                    Status = ResponseStatus.Created;
                    ResponseCode = "201";
                    break;
                case System.Net.HttpStatusCode.Accepted:
                    Status = ResponseStatus.Accepted;
                    ResponseCode = "202";
                    break;
                case System.Net.HttpStatusCode.NonAuthoritativeInformation:
                    Status = ResponseStatus.NonAuthoritativeInformation;
                    ResponseCode = "203";
                    break;
                case System.Net.HttpStatusCode.NoContent:
                    Status = ResponseStatus.NoContent;
                    ResponseCode = "204";
                    break;
                case System.Net.HttpStatusCode.ResetContent:
                    Status = ResponseStatus.ResetContent;
                    ResponseCode = "205";
                    break;
                case System.Net.HttpStatusCode.PartialContent:
                    Status = ResponseStatus.PartialContent;
                    ResponseCode = "206";
                    break;
                // In System.Net.HttpStatusCode, MultipleChoices and Ambiguous are two names for
                // 300, so this label matches either. The result is ResponseStatus.Ambiguous.
                case System.Net.HttpStatusCode.MultipleChoices:
                    Status = ResponseStatus.Ambiguous;
                    ResponseCode = "300";
                    break;
                // MovedPermanently and Moved are the same System.Net value, 301, and map to
                // ResponseStatus.Moved.
                case System.Net.HttpStatusCode.MovedPermanently:
                    Status = ResponseStatus.Moved;
                    ResponseCode = "301";
                    break;
                // Found and Redirect are the same System.Net value, 302, and map to
                // ResponseStatus.Found on every path.
                case System.Net.HttpStatusCode.Found:
                    Status = ResponseStatus.Found;
                    ResponseCode = "302";
                    break;
                // SeeOther and RedirectMethod share 303 in System.Net. The result is
                // RedirectMethod, as on the USB path.
                case System.Net.HttpStatusCode.SeeOther:
                    Status = ResponseStatus.RedirectMethod;
                    ResponseCode = "303";
                    break;
                case System.Net.HttpStatusCode.NotModified:
                    Status = ResponseStatus.NotModified;
                    ResponseCode = "304";
                    break;
                case System.Net.HttpStatusCode.UseProxy:
                    Status = ResponseStatus.UseProxy;
                    ResponseCode = "305";
                    break;
                // Code 306 is named only on this path and the USB path.
                case System.Net.HttpStatusCode.Unused:
                    Status = ResponseStatus.Unused;
                    ResponseCode = "306";
                    break;
                // TemporaryRedirect and RedirectKeepVerb share 307 in System.Net. The result is
                // RedirectKeepVerb, as on the USB path.
                case System.Net.HttpStatusCode.TemporaryRedirect:
                    Status = ResponseStatus.RedirectKeepVerb;
                    ResponseCode = "307";
                    break;
                case System.Net.HttpStatusCode.BadRequest:
                    Status = ResponseStatus.BadRequest;
                    ResponseCode = "400";
                    break;
                case System.Net.HttpStatusCode.Unauthorized:
                    Status = ResponseStatus.Unauthorized;
                    ResponseCode = "401";
                    break;
                case System.Net.HttpStatusCode.PaymentRequired:
                    Status = ResponseStatus.PaymentRequired;
                    ResponseCode = "402";
                    break;
                case System.Net.HttpStatusCode.Forbidden:
                    Status = ResponseStatus.Forbidden;
                    ResponseCode = "403";
                    break;
                case System.Net.HttpStatusCode.NotFound:
                    Status = ResponseStatus.NotFound;
                    ResponseCode = "404";
                    break;
                case System.Net.HttpStatusCode.MethodNotAllowed:
                    Status = ResponseStatus.MethodNotAllowed;
                    ResponseCode = "405";
                    break;
                case System.Net.HttpStatusCode.NotAcceptable:
                    Status = ResponseStatus.NotAcceptable;
                    ResponseCode = "406";
                    break;
                case System.Net.HttpStatusCode.ProxyAuthenticationRequired:
                    Status = ResponseStatus.ProxyAuthenticationRequired;
                    ResponseCode = "407";
                    break;
                case System.Net.HttpStatusCode.RequestTimeout:
                    Status = ResponseStatus.RequestTimeout;
                    ResponseCode = "408";
                    break;
                case System.Net.HttpStatusCode.Conflict:
                    Status = ResponseStatus.Conflict;
                    ResponseCode = "409";
                    break;
                case System.Net.HttpStatusCode.Gone:
                    Status = ResponseStatus.Gone;
                    ResponseCode = "410";
                    break;
                case System.Net.HttpStatusCode.LengthRequired:
                    Status = ResponseStatus.LengthRequired;
                    ResponseCode = "411";
                    break;
                case System.Net.HttpStatusCode.PreconditionFailed:
                    Status = ResponseStatus.PreconditionFailed;
                    ResponseCode = "412";
                    break;
                case System.Net.HttpStatusCode.RequestEntityTooLarge:
                    Status = ResponseStatus.RequestEntityTooLarge;
                    ResponseCode = "413";
                    break;
                case System.Net.HttpStatusCode.RequestUriTooLong:
                    Status = ResponseStatus.RequestUriTooLong;
                    ResponseCode = "414";
                    break;
                case System.Net.HttpStatusCode.UnsupportedMediaType:
                    Status = ResponseStatus.UnsupportedMediaType;
                    ResponseCode = "415";
                    break;
                case System.Net.HttpStatusCode.RequestedRangeNotSatisfiable:
                    Status = ResponseStatus.RequestedRangeNotSatisfiable;
                    ResponseCode = "416";
                    break;
                case System.Net.HttpStatusCode.ExpectationFailed:
                    Status = ResponseStatus.ExpectationFailed;
                    ResponseCode = "417";
                    break;
                // UpgradeRequired is the last 4XX case here. Codes such as 422 or 429 fall to the
                // default branch even though the enum has members for them.
                case System.Net.HttpStatusCode.UpgradeRequired:
                    Status = ResponseStatus.UpgradeRequired;
                    ResponseCode = "426";
                    break;
                case System.Net.HttpStatusCode.InternalServerError:
                    Status = ResponseStatus.InternalServerError;
                    ResponseCode = "500";
                    break;
                case System.Net.HttpStatusCode.NotImplemented:
                    Status = ResponseStatus.NotImplemented;
                    ResponseCode = "501";
                    break;
                case System.Net.HttpStatusCode.BadGateway:
                    Status = ResponseStatus.BadGateway;
                    ResponseCode = "502";
                    break;
                case System.Net.HttpStatusCode.ServiceUnavailable:
                    Status = ResponseStatus.ServiceUnavailable;
                    ResponseCode = "503";
                    break;
                case System.Net.HttpStatusCode.GatewayTimeout:
                    Status = ResponseStatus.GatewayTimeout;
                    ResponseCode = "504";
                    break;
                case System.Net.HttpStatusCode.HttpVersionNotSupported:
                    Status = ResponseStatus.HttpVersionNotSupported;
                    ResponseCode = "505";
                    break;
                // For example, a 429 response sets Status to DeviceCommunicationError and
                // ResponseCode to "429". A 0 value gives DeviceCommunicationError and "0".
                default:
                    Status = ResponseStatus.DeviceCommunicationError;
                    ResponseCode = ((int)httpStatusCode).ToString();
                    break;
            }
        }

        /// <summary>
        /// This method will set the response code based off of the hardcoded response code
        /// being returned by xml for USB communication
        /// </summary>
        /// <param name="responseCode"></param>
        internal static void SetUsbHttpResponseStatus(string responseCode)
        {
            // Only Status is written here, never ResponseCode. After this call, ResponseCode still
            // holds whatever an earlier call on any path stored, so it may not describe this
            // response.
            switch (responseCode)
            {
                // A string switch compares by ordinal, case-sensitive equality. Only exact
                // three-digit strings match, so "200", but not " 200", "0200" or "200 OK".
                case ("100"):
                    Status = ResponseStatus.Continue;
                    break;
                case ("101"):
                    Status = ResponseStatus.SwitchingProtocols;
                    break;
                case ("200"):
                    Status = ResponseStatus.OK;
                    break;
                case ("201"):
                    Status = ResponseStatus.Created;
                    break;
                case ("202"):
                    Status = ResponseStatus.Accepted;
                    break;
                case ("203"):
                    Status = ResponseStatus.NonAuthoritativeInformation;
                    break;
                case ("204"):
                    Status = ResponseStatus.NoContent;
                    break;
                case ("205"):
                    Status = ResponseStatus.ResetContent;
                    break;
                case ("206"):
                    Status = ResponseStatus.PartialContent;
                    break;
                // The USB mapping follows the System.Net choices for the paired 3XX members:
                // Ambiguous, Moved, RedirectMethod and RedirectKeepVerb.
                case ("300"):
                    Status = ResponseStatus.Ambiguous;
                    break;
                case ("301"):
                    Status = ResponseStatus.Moved;
                    break;
                case ("302"):
                    Status = ResponseStatus.Found;
                    break;
                case ("303"):
                    Status = ResponseStatus.RedirectMethod;
                    break;
                case ("304"):
                    Status = ResponseStatus.NotModified;
                    break;
                case ("305"):
                    Status = ResponseStatus.UseProxy;
                    break;
                // Code 306 gets the Unused member here, as on the System.Net path.
                case ("306"):
                    Status = ResponseStatus.Unused;
                    break;
                case ("307"):
                    Status = ResponseStatus.RedirectKeepVerb;
                    break;
                case ("400"):
                    Status = ResponseStatus.BadRequest;
                    break;
                case ("401"):
                    Status = ResponseStatus.Unauthorized;
                    break;
                case ("402"):
                    Status = ResponseStatus.PaymentRequired;
                    break;
                case ("403"):
                    Status = ResponseStatus.Forbidden;
                    break;
                case ("404"):
                    Status = ResponseStatus.NotFound;
                    break;
                case ("405"):
                    Status = ResponseStatus.MethodNotAllowed;
                    break;
                case ("406"):
                    Status = ResponseStatus.NotAcceptable;
                    break;
                case ("407"):
                    Status = ResponseStatus.ProxyAuthenticationRequired;
                    break;
                case ("408"):
                    Status = ResponseStatus.RequestTimeout;
                    break;
                case ("409"):
                    Status = ResponseStatus.Conflict;
                    break;
                case ("410"):
                    Status = ResponseStatus.Gone;
                    break;
                case ("411"):
                    Status = ResponseStatus.LengthRequired;
                    break;
                case ("412"):
                    Status = ResponseStatus.PreconditionFailed;
                    break;
                case ("413"):
                    Status = ResponseStatus.RequestEntityTooLarge;
                    break;
                case ("414"):
                    Status = ResponseStatus.RequestUriTooLong;
                    break;
                case ("415"):
                    Status = ResponseStatus.UnsupportedMediaType;
                    break;
                case ("416"):
                    Status = ResponseStatus.RequestedRangeNotSatisfiable;
                    break;
                case ("417"):
                    Status = ResponseStatus.ExpectationFailed;
                    break;
                // Code 426 is the only 4XX case above 417 on this path. Codes like "429" reach the
                // default branch.
                case ("426"):
                    Status = ResponseStatus.UpgradeRequired;
                    break;
                case ("500"):
                    Status = ResponseStatus.InternalServerError;
                    break;
                case ("501"):
                    Status = ResponseStatus.NotImplemented;
                    break;
                case ("502"):
                    Status = ResponseStatus.BadGateway;
                    break;
                case ("503"):
                    Status = ResponseStatus.ServiceUnavailable;
                    break;
                case ("504"):
                    Status = ResponseStatus.GatewayTimeout;
                    break;
                case ("505"):
                    Status = ResponseStatus.HttpVersionNotSupported;
                    break;
                // A null string matches no case label and also lands here. So do an empty string,
                // any code with extra characters, and any code not listed, all giving
                // DeviceCommunicationError.
                default:
                    Status = ResponseStatus.DeviceCommunicationError;
                    break;
            }
        }
        /// <summary>
        /// Unlike the Set methods, this returns its result and writes neither Status nor
        /// ResponseCode. Each case label is the exact text of one supply state or alert. Most map
        /// to the enum member of the same name, and some differ only in the case of the first
        /// letter.
        /// </summary>
        internal static ResponseStatus GetConsumableState(string consumableState)
        {
            // Whatever happens inside this block, the method ends by returning a value. Any
            // exception falls through to the final return of None.
            try
            {
                // Matching is ordinal and case-sensitive, with no trimming, so "Low" or " low"
                // returns None while "low" returns low. A null argument matches no case and also
                // reaches the final return.
                switch (consumableState)
                {
                    // From here through "wornOut", each label is spelled exactly like the member
                    // it returns, including the lowercase first letter.
                    case "antiTheftEnabledSupply":
                        return ResponseStatus.antiTheftEnabledSupply;
                    case "consumableForAnotherPrinter":
                        return ResponseStatus.consumableForAnotherPrinter;
                    case "counterfeitBlack":
                        return ResponseStatus.counterfeitBlack;
                    case "counterfeitColor":
                        return ResponseStatus.counterfeitColor;
                    case "defectiveMemory":
                        return ResponseStatus.defectiveMemory;
                    case "degrading":
                        return ResponseStatus.degrading;
                    case "empty":
                        return ResponseStatus.empty;
                    case "expired":
                        return ResponseStatus.expired;
                    case "failed":
                        return ResponseStatus.failed;
                    case "fair":
                        return ResponseStatus.fair;
                    case "faulty":
                        return ResponseStatus.faulty;
                    case "genuineHP":
                        return ResponseStatus.genuineHP;
                    case "geniuneHPUnsupported":
                        return ResponseStatus.geniuneHPUnsupported;
                    case "improperOrientationInTray":
                        return ResponseStatus.improperOrientationInTray;
                    case "incompatibleConsumable":
                        return ResponseStatus.incompatibleConsumable;
                    case "incorrectConsumable":
                        return ResponseStatus.incorrectConsumable;
                    case "incorrectFillLevel":
                        return ResponseStatus.incorrectFillLevel;
                    case "incorrectRegion":
                        return ResponseStatus.incorrectRegion;
                    case "inkLowToStartUp":
                        return ResponseStatus.inkLowToStartUp;
                    case "inserted":
                        return ResponseStatus.inserted;
                    case "invalidStatus":
                        return ResponseStatus.invalidStatus;
                    case "inWrongSlot":
                        return ResponseStatus.inWrongSlot;
                    case "leaking":
                        return ResponseStatus.leaking;
                    case "low":
                        return ResponseStatus.low;
                    case "mediaPrompt":
                        return ResponseStatus.mediaPrompt;
                    case "midJobReserveMode":
                        return ResponseStatus.midJobReserveMode;
                    case "misinstalled":
                        return ResponseStatus.misinstalled;
                    case "missing":
                        return ResponseStatus.missing;
                    case "missingMemory":
                        return ResponseStatus.missingMemory;
                    case "nearAltered":
                        return ResponseStatus.nearAltered;
                    case "nearExpired":
                        return ResponseStatus.nearExpired;
                    case "newGenuineHP":
                        return ResponseStatus.newGenuineHP;
                    case "nonHP":
                        return ResponseStatus.nonHP;
                    // "ok" returns the supply member ok, not the HTTP member OK.
                    case "ok":
                        return ResponseStatus.ok;
                    case "pendingRemove":
                        return ResponseStatus.pendingRemove;
                    case "pendingReplace":
                        return ResponseStatus.pendingReplace;
                    case "pendingReseat":
                        return ResponseStatus.pendingReseat;
                    case "refilled":
                        return ResponseStatus.refilled;
                    case "refilledBlack":
                        return ResponseStatus.refilledBlack;
                    case "refilledColor":
                        return ResponseStatus.refilledColor;
                    case "reserveMode":
                        return ResponseStatus.reserveMode;
                    case "sehoAtInsertion":
                        return ResponseStatus.sehoAtInsertion;
                    case "shaidElectricalFailure":
                        return ResponseStatus.shaidElectricalFailure;
                    case "shaidFailure":
                        return ResponseStatus.shaidFailure;
                    case "sharedAddressError":
                        return ResponseStatus.sharedAddressError;
                    case "subscriptionConsumableNeedsEnrollment":
                        return ResponseStatus.subscriptionConsumableNeedsEnrollment;
                    case "subscriptionConsumableTemporaryUsageAllowed":
                        return ResponseStatus.subscriptionConsumableTemporaryUsageAllowed;
                    case "supplyUpgradeSuccess":
                        return ResponseStatus.supplyUpgradeSuccess;
                    case "supplyUpgradeFailed":
                        return ResponseStatus.supplyUpgradeFailed;
                    case "trialConsumableRejected":
                        return ResponseStatus.trialConsumableRejected;
                    // "unknown" returns unknown. The capitalized "UnknownWarning" and
                    // "UnknownError" further down return separate members.
                    case "unknown":
                        return ResponseStatus.unknown;
                    case "unsupported":
                        return ResponseStatus.unsupported;
                    case "upgradableSupply":
                        return ResponseStatus.upgradableSupply;
                    case "veryLow":
                        return ResponseStatus.veryLow;
                    case "used":
                        return ResponseStatus.used;
                    case "wornOut":
                        return ResponseStatus.wornOut;
                    // safeStopMode is the only label in the faceplate group written in lower camel
                    // case. The later "SafeStopError" is a different, capitalized label.
                    case "safeStopMode":
                        return ResponseStatus.safeStopMode;
                    // From here to the end, the labels begin with a capital letter and the
                    // returned members begin with a lowercase one. For example, "MissingError"
                    // returns missingError, while "missingError" returns None.
                    case "InWrongSlotError":
                        return ResponseStatus.inWrongSlotError;
                    case "SehoAtInsertionError":
                        return ResponseStatus.sehoAtInsertionError;
                    case "IncompatibleEror":
                        return ResponseStatus.incompatibleEror;
                    case "NotForwardCompatibleError":
                        return ResponseStatus.notForwardCompatibleError;
                    case "ShaidElectricalFailureError":
                        return ResponseStatus.shaidElectricalFailureError;
                    case "StartUpRoutineFailedError":
                        return ResponseStatus.startUpRoutineFailedError;
                    case "StartUpRoutineFailedAlteredError":
                        return ResponseStatus.startUpRoutineFailedAlteredError;
                    case "CartridgeFailureError":
                        return ResponseStatus.cartridgeFailureError;
                    case "MissingError":
                        return ResponseStatus.missingError;
                    case "AlteredCartridgeUsedForStartUpError":
                        return ResponseStatus.alteredCartridgeUsedForStartUpError;
                    case "SubscrpitonSupplyInstalledEarlyError":
                        return ResponseStatus.subscrpitonSupplyInstalledEarlyError;
                    case "SubscriptionSupplyNotAllowedError":
                        return ResponseStatus.subscriptionSupplyNotAllowedError;
                    case "UnauthorizedError":
                        return ResponseStatus.unauthorizedError;
                    case "UsedNewCartridgeForStartupWarning":
                        return ResponseStatus.usedNewCartridgeForStartupWarning;
                    case "NonHpSupplyError":
                        return ResponseStatus.nonHpSupplyError;
                    case "InkSubNoRtpError":
                        return ResponseStatus.inkSubNoRtpError;
                    case "SafeStopError":
                        return ResponseStatus.safeStopError;
                    // The capitalized-label rule continues for the alert states in this last
                    // group, for example "VeryLowWarning" returning veryLowWarning.
                    case "InReserveModeWarning":
                        return ResponseStatus.inReserveModeWarning;
                    case "LowInform":
                        return ResponseStatus.lowInform;
                    case "RefilledInform":
                        return ResponseStatus.refilledInform;
                    case "MaxTrialsReachedError":
                        return ResponseStatus.maxTrialsReachedError;
                    case "SingleCartridgeModeInform":
                        return ResponseStatus.singleCartridgeModeInform;
                    case "UnknownWarning":
                        return ResponseStatus.unknownWarning;
                    case "UnknownError":
                        return ResponseStatus.unknownError;
                    case "VeryLowError":
                        return ResponseStatus.veryLowError;
                    case "VeryLowWarning":
                        return ResponseStatus.veryLowWarning;
                }
            }
            catch (Exception)
            {
            }
            // This return covers null, case mismatches and any unlisted string. None is also what
            // a Windows.Web.Http code of 0 produces, so the value alone does not show which of
            // these cases occurred.
            return ResponseStatus.None;
        }
    }
}
