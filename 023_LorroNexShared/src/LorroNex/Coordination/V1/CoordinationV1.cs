/*
 * Two protobuf message types for the coordination protocol: a token-refresh reply that carries
 * access and refresh token strings, an expiry timestamp and optional error info, and a
 * version-negotiation request that carries a preferred version, a list of supported versions and a
 * client version string. Each type serializes itself through the Google.Protobuf buffer
 * interfaces. WriteTo and MergeFrom(CodedInputStream) hand control to the library, which calls
 * back into InternalWriteTo and InternalMergeFrom. CalculateSize must agree byte for byte with
 * what InternalWriteTo emits. Fields at their default (empty string, null message, empty list) are
 * skipped when writing, hashing and merging. Unrecognised tags are kept in an unknown-field set,
 * so they survive a read-then-write round trip.
 */
namespace LorroNex.Coordination.V1
{
    [global::System.Diagnostics.DebuggerDisplay("{ToString(),nq}")]
    public sealed class RefreshTokenResponse : global::Google.Protobuf.IMessage<RefreshTokenResponse>, global::Google.Protobuf.IMessage, global::System.IEquatable<RefreshTokenResponse>, global::Google.Protobuf.IDeepCloneable<RefreshTokenResponse>, global::Google.Protobuf.IBufferMessage
    {
        /// <summary>
        /// One parser is shared by all callers, and its factory lambda builds a fresh empty
        /// instance for each parse, so parsed messages never share state.
        /// </summary>
        private static readonly global::Google.Protobuf.MessageParser<RefreshTokenResponse> _parser = new global::Google.Protobuf.MessageParser<RefreshTokenResponse>(() => new RefreshTokenResponse());

        /// <summary>
        /// Stays null until an unknown field is read or merged in, which is why every use below is
        /// guarded by a null check.
        /// </summary>
        private global::Google.Protobuf.UnknownFieldSet _unknownFields;

        /// <summary>
        /// Schema field numbers. The wire tags used below are the field number shifted left three
        /// bits, ORed with wire type 2 (length-delimited), so 1 gives 10, 2 gives 18, 3 gives 26
        /// and 4 gives 34.
        /// </summary>
        public const int AccessTokenFieldNumber = 1;
        public const int RefreshTokenFieldNumber = 2;
        public const int ExpiresAtFieldNumber = 3;
        public const int ErrorInfoFieldNumber = 4;

        /// <summary>
        /// Strings start as "" rather than null, and the setters reject null, so the Length checks
        /// throughout the class never meet a null.
        /// </summary>
        private string accessToken_ = "";
        private string refreshToken_ = "";
        /// <summary>
        /// For message-typed fields, null means absent; presence is tracked by null rather than by
        /// comparing against a default value.
        /// </summary>
        private global::Google.Protobuf.WellKnownTypes.Timestamp expiresAt_;
        private global::LorroNex.Coordination.V1.ErrorInfo errorInfo_;

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static global::Google.Protobuf.MessageParser<RefreshTokenResponse> Parser
        {
            get { return _parser; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            // Index 23 into the message list of the shared file descriptor; it has to line up with
            // this message's position there, or reflection and JSON formatting will describe the
            // wrong type.
            get { return global::LorroNex.Coordination.V1.CoordinationReflection.Descriptor.MessageTypes[23]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public RefreshTokenResponse()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public RefreshTokenResponse(RefreshTokenResponse other) : this()
        {
            // Strings are immutable, so copying the reference is enough. The two sub-messages are
            // cloned so the copy never shares mutable nested state with the source.
            accessToken_ = other.accessToken_;
            refreshToken_ = other.refreshToken_;
            expiresAt_ = other.expiresAt_ != null ? other.expiresAt_.Clone() : null;
            errorInfo_ = other.errorInfo_ != null ? other.errorInfo_.Clone() : null;
            _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public RefreshTokenResponse Clone()
        {
            return new RefreshTokenResponse(this);
        }

        /// <summary>Access token for API calls.</summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string AccessToken
        {
            get => accessToken_;
            // CheckNotNull throws on null; to clear the field, assign "" instead, which also drops
            // it from the wire and from the hash.
            set => accessToken_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
        }

        /// <summary>Refresh token for obtaining new access tokens.</summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string RefreshToken
        {
            get => refreshToken_;
            set => refreshToken_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
        }

        /// <summary>Expiration time of the access token.</summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Google.Protobuf.WellKnownTypes.Timestamp ExpiresAt
        {
            get => expiresAt_;
            // No null check here: assigning null clears the field, and it is then neither written,
            // sized nor hashed.
            set => expiresAt_ = value;
        }

        /// <summary>Error info if refresh failed.</summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::LorroNex.Coordination.V1.ErrorInfo ErrorInfo
        {
            get => errorInfo_;
            set => errorInfo_ = value;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as RefreshTokenResponse);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(RefreshTokenResponse other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // Strings compare by value, and the nested messages go through object.Equals, which
            // treats two nulls as equal. Unknown fields are compared as well, so two messages that
            // differ only in unrecognised data are unequal.
            if (AccessToken != other.AccessToken) return false;
            if (RefreshToken != other.RefreshToken) return false;
            if (!object.Equals(ExpiresAt, other.ExpiresAt)) return false;
            if (!object.Equals(this.ErrorInfo, other.ErrorInfo)) return false;
            return object.Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            // Starts at 1 and XORs in the hash of each non-default field, so an empty message
            // hashes to 1. Because XOR ignores order, swapping the access and refresh token values
            // gives the same hash; that stays consistent with Equals, which still tells them
            // apart.
            int hash = 1;
            if (AccessToken.Length != 0) hash ^= AccessToken.GetHashCode();
            if (RefreshToken.Length != 0) hash ^= RefreshToken.GetHashCode();
            if (expiresAt_ != null) hash ^= ExpiresAt.GetHashCode();
            if (errorInfo_ != null) hash ^= this.ErrorInfo.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString()
        {
            // Produces diagnostic JSON text; the DebuggerDisplay attribute on the class shows this
            // string in the debugger.
            return global::Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(global::Google.Protobuf.CodedOutputStream output)
        {
            // WriteRawMessage routes back into InternalWriteTo below, so that method is the single
            // place that defines the byte layout.
            output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void global::Google.Protobuf.IBufferMessage.InternalWriteTo(ref global::Google.Protobuf.WriteContext output)
        {
            // Fields are written in ascending field-number order, and default values are omitted.
            // For example, AccessToken "ab" becomes the bytes 10, 2, 'a', 'b'.
            if (AccessToken.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(AccessToken);
            }
            if (RefreshToken.Length != 0)
            {
                output.WriteRawTag(18);
                output.WriteString(RefreshToken);
            }
            if (expiresAt_ != null)
            {
                output.WriteRawTag(26);
                output.WriteMessage(ExpiresAt);
            }
            if (errorInfo_ != null)
            {
                output.WriteRawTag(34);
                output.WriteMessage(this.ErrorInfo);
            }
            if (_unknownFields != null)
            {
                // Unknown fields are appended after all known fields, in the order they were read.
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            // Each present field costs one tag byte, because every tag here is below 128 and fits
            // in a single varint byte, plus its length-prefixed payload. AccessToken "ab"
            // therefore adds 1 + (1 + 2) = 4.
            int size = 0;
            if (AccessToken.Length != 0)
            {
                size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeStringSize(AccessToken);
            }
            if (RefreshToken.Length != 0)
            {
                size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeStringSize(RefreshToken);
            }
            if (expiresAt_ != null)
            {
                // ComputeMessageSize already includes the varint length prefix of the nested
                // message, so only the tag byte is added on top.
                size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeMessageSize(ExpiresAt);
            }
            if (errorInfo_ != null)
            {
                size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.ErrorInfo);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(RefreshTokenResponse other)
        {
            // Merging from null leaves this message unchanged.
            if (other == null)
            {
                return;
            }
            // A non-empty string in other overwrites this one, but an empty one never clears it.
            // If this holds "x" and other holds "", the result stays "x".
            if (other.AccessToken.Length != 0)
            {
                AccessToken = other.AccessToken;
            }
            if (other.RefreshToken.Length != 0)
            {
                RefreshToken = other.RefreshToken;
            }
            // Nested messages are merged field by field rather than replaced. An empty instance is
            // created first when this side has none, so the result never aliases other's
            // sub-message.
            if (other.expiresAt_ != null)
            {
                if (expiresAt_ == null)
                {
                    ExpiresAt = new global::Google.Protobuf.WellKnownTypes.Timestamp();
                }
                ExpiresAt.MergeFrom(other.ExpiresAt);
            }
            if (other.errorInfo_ != null)
            {
                if (errorInfo_ == null)
                {
                    this.ErrorInfo = new global::LorroNex.Coordination.V1.ErrorInfo();
                }
                this.ErrorInfo.MergeFrom(other.ErrorInfo);
            }
            // Unknown fields from both sides are combined, and the method's return value replaces
            // the field.
            _unknownFields = global::Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(global::Google.Protobuf.CodedInputStream input)
        {
            // ReadRawMessage drives InternalMergeFrom. Parsed values merge into whatever this
            // instance already holds, so reading into a used instance mixes old and new data.
            input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void global::Google.Protobuf.IBufferMessage.InternalMergeFrom(ref global::Google.Protobuf.ParseContext input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input or the current length limit, which ends
            // the loop.
            while ((tag = input.ReadTag()) != 0)
            {
                // Wire type 4 marks the end of a group. Returning here hands control back to the
                // caller that opened the group.
                if ((tag & 7) == 4)
                {
                    return;
                }
                switch (tag)
                {
                    case 10:
                        // If the same scalar tag appears more than once, each read overwrites the
                        // last, so the final occurrence wins.
                        AccessToken = input.ReadString();
                        break;
                    case 18:
                        RefreshToken = input.ReadString();
                        break;
                    case 26:
                        // Repeated occurrences of a message tag merge into the same instance
                        // instead of replacing it.
                        if (expiresAt_ == null)
                        {
                            ExpiresAt = new global::Google.Protobuf.WellKnownTypes.Timestamp();
                        }
                        input.ReadMessage(ExpiresAt);
                        break;
                    case 34:
                        if (errorInfo_ == null)
                        {
                            this.ErrorInfo = new global::LorroNex.Coordination.V1.ErrorInfo();
                        }
                        input.ReadMessage(this.ErrorInfo);
                        break;
                    default:
                        // Unrecognised field numbers are preserved. So is a known number with an
                        // unexpected wire type: field 1 sent as a varint has tag 8, which falls
                        // through to here.
                        _unknownFields = global::Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                }
            }
        }
    }

    [global::System.Diagnostics.DebuggerDisplay("{ToString(),nq}")]
    public sealed class NegotiateVersionRequest : global::Google.Protobuf.IMessage<NegotiateVersionRequest>, global::Google.Protobuf.IMessage, global::System.IEquatable<NegotiateVersionRequest>, global::Google.Protobuf.IDeepCloneable<NegotiateVersionRequest>, global::Google.Protobuf.IBufferMessage
    {
        private static readonly global::Google.Protobuf.MessageParser<NegotiateVersionRequest> _parser = new global::Google.Protobuf.MessageParser<NegotiateVersionRequest>(() => new NegotiateVersionRequest());

        /// <summary>
        /// Codec for tag 18, which is field 2, length-delimited. Each list element is written as
        /// its own tag followed by a length-prefixed string.
        /// </summary>
        private static readonly global::Google.Protobuf.FieldCodec<string> _repeated_supportedVersions_codec = global::Google.Protobuf.FieldCodec.ForString(18);

        private global::Google.Protobuf.UnknownFieldSet _unknownFields;

        public const int PreferredVersionFieldNumber = 1;
        public const int SupportedVersionsFieldNumber = 2;
        public const int ClientVersionFieldNumber = 3;

        private string preferredVersion_ = "";
        /// <summary>
        /// The list is readonly and never null. The property below has no setter, so callers change
        /// its contents rather than swap the list.
        /// </summary>
        private readonly global::Google.Protobuf.Collections.RepeatedField<string> supportedVersions_ = new global::Google.Protobuf.Collections.RepeatedField<string>();
        private string clientVersion_ = "";

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static global::Google.Protobuf.MessageParser<NegotiateVersionRequest> Parser
        {
            get { return _parser; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            // Index 24 into the same descriptor list; it has to match this message's position
            // there.
            get { return global::LorroNex.Coordination.V1.CoordinationReflection.Descriptor.MessageTypes[24]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public NegotiateVersionRequest()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public NegotiateVersionRequest(NegotiateVersionRequest other) : this()
        {
            preferredVersion_ = other.preferredVersion_;
            // Clone creates a new list holding the same string references, so adding to or
            // removing from the copy does not affect the source.
            supportedVersions_ = other.supportedVersions_.Clone();
            clientVersion_ = other.clientVersion_;
            _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public NegotiateVersionRequest Clone()
        {
            return new NegotiateVersionRequest(this);
        }

        /// <summary>
        /// Preferred API version when connecting
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string PreferredVersion
        {
            get => preferredVersion_;
            set => preferredVersion_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
        }

        /// <summary>
        /// List of API versions this client supports
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Google.Protobuf.Collections.RepeatedField<string> SupportedVersions
        {
            // There is no setter; to replace the versions, clear the list and add the new entries.
            get => supportedVersions_;
        }

        /// <summary>
        /// Version string identifying the client
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string ClientVersion
        {
            get => clientVersion_;
            set => clientVersion_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as NegotiateVersionRequest);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(NegotiateVersionRequest other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (PreferredVersion != other.PreferredVersion) return false;
            // The lists compare element by element and in order, so ["1","2"] and ["2","1"] are
            // unequal.
            if (!supportedVersions_.Equals(other.supportedVersions_)) return false;
            if (ClientVersion != other.ClientVersion) return false;
            return object.Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            int hash = 1;
            if (PreferredVersion.Length != 0) hash ^= PreferredVersion.GetHashCode();
            // The list's hash is mixed in without a length check; an empty list still contributes
            // a value, and that value is the same for every empty list.
            hash ^= supportedVersions_.GetHashCode();
            if (ClientVersion.Length != 0) hash ^= ClientVersion.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString()
        {
            return global::Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(global::Google.Protobuf.CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void global::Google.Protobuf.IBufferMessage.InternalWriteTo(ref global::Google.Protobuf.WriteContext output)
        {
            if (PreferredVersion.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(PreferredVersion);
            }
            // Writes one tag-18 entry per element and nothing for an empty list. Placing it
            // between fields 1 and 3 keeps the output in field-number order.
            supportedVersions_.WriteTo(ref output, _repeated_supportedVersions_codec);
            if (ClientVersion.Length != 0)
            {
                output.WriteRawTag(26);
                output.WriteString(ClientVersion);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            int size = 0;
            if (PreferredVersion.Length != 0)
            {
                size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeStringSize(PreferredVersion);
            }
            // Each element costs one tag byte plus its length-prefixed string. ["v1","v2"] adds 2
            // × (1 + 1 + 2) = 8.
            size += supportedVersions_.CalculateSize(_repeated_supportedVersions_codec);
            if (ClientVersion.Length != 0)
            {
                size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeStringSize(ClientVersion);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(NegotiateVersionRequest other)
        {
            if (other == null)
            {
                return;
            }
            if (other.PreferredVersion.Length != 0)
            {
                PreferredVersion = other.PreferredVersion;
            }
            // Elements are appended, never replaced or de-duplicated. If this holds ["a"] and
            // other holds ["a","b"], the result is ["a","a","b"].
            supportedVersions_.Add(other.supportedVersions_);
            if (other.ClientVersion.Length != 0)
            {
                ClientVersion = other.ClientVersion;
            }
            _unknownFields = global::Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(global::Google.Protobuf.CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void global::Google.Protobuf.IBufferMessage.InternalMergeFrom(ref global::Google.Protobuf.ParseContext input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                if ((tag & 7) == 4)
                {
                    return;
                }
                switch (tag)
                {
                    case 10:
                        PreferredVersion = input.ReadString();
                        break;
                    case 18:
                        // Every occurrence of tag 18 appends to the list in wire order, even when
                        // the entries are scattered among other fields.
                        supportedVersions_.AddEntriesFrom(ref input, _repeated_supportedVersions_codec);
                        break;
                    case 26:
                        ClientVersion = input.ReadString();
                        break;
                    default:
                        _unknownFields = global::Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                }
            }
        }
    }
}
