/*
 * Media is a client proxy for a SOAP media lookup service. It sends each call over HTTP as a
 * document/literal wrapped message, and XmlSerializer maps the reply back to the typed classes
 * below. Each operation has a blocking call plus a Begin/End pair that starts the same request and
 * collects its reply later. Every reply type derives from WSResult, so callers read ErrorCode and
 * ErrorDescription beside the payload. The two search request types share paging and matching
 * fields through SearchRequest. All contract types are bound to one XML namespace, and elements in
 * any other namespace are ignored on deserialization.
 */
namespace Quasario.Client.MediaWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <summary>
    /// The XmlInclude attributes register the abstract WSResult and SearchRequest hierarchies with
    /// the serializer the protocol base builds for this class. This lets derived request and result
    /// types be written and read by their xsi:type.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MediaSoap", Namespace="http://services.quasario.com/media/v1_0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WSResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SearchRequest))]
    public class Media : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public Media() {
            // This is the default endpoint. Assigning Url after construction redirects every later
            // call made through this instance.
            this.Url = "http://media-update.example/services/Media/v1_0/Media.asmx";
        }
        
        /// <summary>
        /// The first argument becomes the SOAPAction header. Wrapped style sends the arguments as
        /// child elements, named after the parameters, of a GetLineups element in the request
        /// namespace.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/media/v1_0/GetLineups", RequestNamespace="http://services.quasario.com/media/v1_0", ResponseNamespace="http://services.quasario.com/media/v1_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LineupsResult GetLineups(string ZipCode, LineupType Type) {
            // Invoke looks up this method by the name given here and serializes the array in
            // declared parameter order, so both must stay in step with the signature. A service
            // fault surfaces as a SoapException thrown from this call.
            object[] results = this.Invoke("GetLineups", new object[] {
                        ZipCode,
                        Type});
            // Index 0 of the response array carries the return value. None of these methods has
            // out or ref parameters, so nothing else follows it.
            return ((LineupsResult)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking. The callback runs when the reply arrives, and
        /// asyncState comes back through the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginGetLineups(string ZipCode, LineupType Type, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLineups", new object[] {
                        ZipCode,
                        Type}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult from BeginGetLineups. It waits if the call is still
        /// running and rethrows any fault or transport error from the request.
        /// </summary>
        public LineupsResult EndGetLineups(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LineupsResult)(results[0]));
        }
        
        /// <summary>
        /// Follows the same wrapped pattern with a single LineupId element. The reply carries two
        /// separate arrays, Stations and Images.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/media/v1_0/GetStations", RequestNamespace="http://services.quasario.com/media/v1_0", ResponseNamespace="http://services.quasario.com/media/v1_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StationsResult GetStations(string LineupId) {
            object[] results = this.Invoke("GetStations", new object[] {
                        LineupId});
            return ((StationsResult)(results[0]));
        }
        
        public System.IAsyncResult BeginGetStations(string LineupId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetStations", new object[] {
                        LineupId}, callback, asyncState);
        }
        
        /// <summary>
        /// The cast here expects the StationsResult that the matching BeginGetStations request
        /// produced.
        /// </summary>
        public StationsResult EndGetStations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StationsResult)(results[0]));
        }
        
        /// <summary>
        /// Every field of the ZipcodeResult reply is a string, including Latitude and Longitude.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/media/v1_0/GetZipCodeInfo", RequestNamespace="http://services.quasario.com/media/v1_0", ResponseNamespace="http://services.quasario.com/media/v1_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ZipcodeResult GetZipCodeInfo(string ZipCode) {
            object[] results = this.Invoke("GetZipCodeInfo", new object[] {
                        ZipCode});
            return ((ZipcodeResult)(results[0]));
        }
        
        public System.IAsyncResult BeginGetZipCodeInfo(string ZipCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetZipCodeInfo", new object[] {
                        ZipCode}, callback, asyncState);
        }
        
        public ZipcodeResult EndGetZipCodeInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ZipcodeResult)(results[0]));
        }
        
        /// <summary>
        /// Takes a CoverArtRequest wrapper instead of loose strings, so the IDs array is serialized
        /// as nested elements under the request element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/media/v1_0/GetCoverArt", RequestNamespace="http://services.quasario.com/media/v1_0", ResponseNamespace="http://services.quasario.com/media/v1_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CoverArtResult GetCoverArt(CoverArtRequest request) {
            object[] results = this.Invoke("GetCoverArt", new object[] {
                        request});
            return ((CoverArtResult)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCoverArt(CoverArtRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCoverArt", new object[] {
                        request}, callback, asyncState);
        }
        
        public CoverArtResult EndGetCoverArt(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CoverArtResult)(results[0]));
        }
        
        /// <summary>
        /// The argument is serialized as a MusicSearchRequest, and the SearchRequest base fields
        /// are sent with it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/media/v1_0/SearchMusic", RequestNamespace="http://services.quasario.com/media/v1_0", ResponseNamespace="http://services.quasario.com/media/v1_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MusicSearchResult SearchMusic(MusicSearchRequest request) {
            object[] results = this.Invoke("SearchMusic", new object[] {
                        request});
            return ((MusicSearchResult)(results[0]));
        }
        
        public System.IAsyncResult BeginSearchMusic(MusicSearchRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchMusic", new object[] {
                        request}, callback, asyncState);
        }
        
        public MusicSearchResult EndSearchMusic(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MusicSearchResult)(results[0]));
        }
        
        /// <summary>
        /// Sends the seven values as separate elements in the order listed and returns the same
        /// MusicSearchResult type as SearchMusic. BeginTestSearchMusic must keep that same order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/media/v1_0/TestSearchMusic", RequestNamespace="http://services.quasario.com/media/v1_0", ResponseNamespace="http://services.quasario.com/media/v1_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MusicSearchResult TestSearchMusic(int Top, string Album, string Artist, bool Main, bool Compilations, bool Singles, ExactMatchOptions MatchOptions) {
            object[] results = this.Invoke("TestSearchMusic", new object[] {
                        Top,
                        Album,
                        Artist,
                        Main,
                        Compilations,
                        Singles,
                        MatchOptions});
            return ((MusicSearchResult)(results[0]));
        }
        
        public System.IAsyncResult BeginTestSearchMusic(int Top, string Album, string Artist, bool Main, bool Compilations, bool Singles, ExactMatchOptions MatchOptions, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TestSearchMusic", new object[] {
                        Top,
                        Album,
                        Artist,
                        Main,
                        Compilations,
                        Singles,
                        MatchOptions}, callback, asyncState);
        }
        
        public MusicSearchResult EndTestSearchMusic(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MusicSearchResult)(results[0]));
        }
        
        /// <summary>
        /// Flat-parameter counterpart of SearchMovies. Top, Title, MatchOptions and AdultContent
        /// travel as four sibling elements in that order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/media/v1_0/TestSearchMovies", RequestNamespace="http://services.quasario.com/media/v1_0", ResponseNamespace="http://services.quasario.com/media/v1_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MovieSearchResult TestSearchMovies(int Top, string Title, ExactMatchOptions MatchOptions, bool AdultContent) {
            object[] results = this.Invoke("TestSearchMovies", new object[] {
                        Top,
                        Title,
                        MatchOptions,
                        AdultContent});
            return ((MovieSearchResult)(results[0]));
        }
        
        public System.IAsyncResult BeginTestSearchMovies(int Top, string Title, ExactMatchOptions MatchOptions, bool AdultContent, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TestSearchMovies", new object[] {
                        Top,
                        Title,
                        MatchOptions,
                        AdultContent}, callback, asyncState);
        }
        
        public MovieSearchResult EndTestSearchMovies(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MovieSearchResult)(results[0]));
        }
        
        /// <summary>
        /// The album is named by a single AlbumID string. The reply's Tracks array holds the
        /// per-track rows.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/media/v1_0/GetMusicDetails", RequestNamespace="http://services.quasario.com/media/v1_0", ResponseNamespace="http://services.quasario.com/media/v1_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AlbumDetailsResult GetMusicDetails(string AlbumID) {
            object[] results = this.Invoke("GetMusicDetails", new object[] {
                        AlbumID});
            return ((AlbumDetailsResult)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMusicDetails(string AlbumID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMusicDetails", new object[] {
                        AlbumID}, callback, asyncState);
        }
        
        public AlbumDetailsResult EndGetMusicDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AlbumDetailsResult)(results[0]));
        }
        
        /// <summary>
        /// The argument is serialized as a MovieSearchRequest, with the shared SearchRequest fields
        /// written first.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/media/v1_0/SearchMovies", RequestNamespace="http://services.quasario.com/media/v1_0", ResponseNamespace="http://services.quasario.com/media/v1_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MovieSearchResult SearchMovies(MovieSearchRequest request) {
            object[] results = this.Invoke("SearchMovies", new object[] {
                        request});
            return ((MovieSearchResult)(results[0]));
        }
        
        public System.IAsyncResult BeginSearchMovies(MovieSearchRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchMovies", new object[] {
                        request}, callback, asyncState);
        }
        
        public MovieSearchResult EndSearchMovies(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MovieSearchResult)(results[0]));
        }

        /// <summary>
        /// The MovieID string is the only request element. The MovieDetailsResult reply returns
        /// directors and cast as string arrays.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/media/v1_0/GetMovieDetails", RequestNamespace="http://services.quasario.com/media/v1_0", ResponseNamespace="http://services.quasario.com/media/v1_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MovieDetailsResult GetMovieDetails(string MovieID) {
            object[] results = this.Invoke("GetMovieDetails", new object[] {
                        MovieID});
            return ((MovieDetailsResult)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMovieDetails(string MovieID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMovieDetails", new object[] {
                        MovieID}, callback, asyncState);
        }
        
        /// <summary>
        /// Like every End method here, this rethrows a fault raised by the service during the
        /// request it completes.
        /// </summary>
        public MovieDetailsResult EndGetMovieDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MovieDetailsResult)(results[0]));
        }
    }

    /// <summary>
    /// Abstract base of every reply type. A new result class needs an XmlInclude entry here so the
    /// serializer can recognize it as a WSResult.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MovieDetailsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StationsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineupsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ZipcodeResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AlbumDetailsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MovieSearchResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MusicSearchResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CoverArtResult))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public abstract class WSResult {
        /// <summary>
        /// Because this is a value type, a reply that omits the element leaves ErrorCode at 0.
        /// Nothing in this file assigns meaning to particular codes.
        /// </summary>
        public int ErrorCode;
        
        /// <summary>
        /// Null when the reply carries no description element.
        /// </summary>
        public string ErrorDescription;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class LineupsResult : WSResult {
        
        /// <summary>
        /// Null rather than empty when the reply has no Lineups element, so check it before
        /// iterating.
        /// </summary>
        public Lineup[] Lineups;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class Lineup {
        
        public string LineupID;
        
        public string Name;
    }

    /// <summary>
    /// Abstract, so callers send a MovieSearchRequest or a MusicSearchRequest. The serializer
    /// writes these base fields before the derived ones.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MusicSearchRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MovieSearchRequest))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public abstract class SearchRequest {
        
        /// <summary>
        /// The int and bool fields here are always serialized. Leaving one unset sends 0 or false
        /// rather than omitting it.
        /// </summary>
        public int TopN;
        
        public int ResultStartRecord;
        
        public int ResultNumRecords;
        
        public ExactMatchOptions ExactMatches;
        
        public bool IncludeCoverArt;
        
        public int MinimumRank;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class MovieSearchRequest : SearchRequest {
        
        /// <summary>
        /// A null Title is left out of the request.
        /// </summary>
        public string Title;
        
        public bool IncludeAdultContent;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class MusicSearchRequest : SearchRequest {
        
        /// <summary>
        /// Artist, AlbumTitle and AlbumID are independent strings, and any left null is omitted
        /// from the message.
        /// </summary>
        public string Artist;
        
        public string AlbumTitle;
        
        public string AlbumID;
        
        /// <summary>
        /// These four flags are sent as false unless set, so a request that sets none of them still
        /// transmits all four.
        /// </summary>
        public bool ShowMainAlbums;
        
        public bool ShowCompilations;
        
        public bool ShowSinglesEP;
        
        public bool ShowVideoDVD;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class CoverArtRequest {
        
        /// <summary>
        /// Serialized as an IDs element with one string child element per entry.
        /// </summary>
        public string[] IDs;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class Track {
        
        /// <summary>
        /// Sequence and Length are strings, so the client does no parsing or range check on them.
        /// </summary>
        public string Sequence;
        
        public string Name;
        
        public string Composer;
        
        public string Length;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class Movie {
        
        public string MovieID;
        
        /// <summary>
        /// Rank is Movie's only numeric field, and a missing element deserializes as 0.
        /// </summary>
        public int Rank;
        
        public string Title;
        
        public string Genre;
        
        public string CoverArtID;
        
        /// <summary>
        /// CoverArt is kept exactly as the string the service sends, and nothing in this file
        /// converts it.
        /// </summary>
        public string CoverArt;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class Album {
        
        public string AlbumID;
        
        public int Rank;
        
        public string Title;
        
        public string Artist;
        
        public string Genre;
        
        public string Length;
        
        public string CoverArtID;
        
        /// <summary>
        /// As on Movie, CoverArtID and CoverArt are both plain strings left unconverted.
        /// </summary>
        public string CoverArt;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class CoverArt {
        
        /// <summary>
        /// CoverArt and StationImage have the same two fields but are separate XML types, and one
        /// cannot stand in for the other.
        /// </summary>
        public string ImageID;
        
        public string Image;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class StationImage {
        
        public string ImageID;
        
        public string Image;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class Station {
        
        public string StationID;
        
        public string CallSign;
        
        public string Location;
        
        public string Description;
        
        public string Genre;
        
        public string Format;

        /// <summary>
        /// AudioOnly is false when the element is absent from the reply.
        /// </summary>
        public bool AudioOnly;

        /// <summary>
        /// Station holds only an ImageID string. StationImage entries, which also carry an ImageID,
        /// arrive in the separate StationsResult.Images array.
        /// </summary>
        public string ImageID;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class MovieDetailsResult : WSResult {
        
        public string MovieID;
        
        public string Title;
        
        public string Category;
        
        public string Genre;
        
        public string Length;
        
        public string ReleaseYear;
        
        public string Studio;
        
        public string MPAA;
        
        public string Synopsis;
        
        /// <summary>
        /// Directors and Cast are string arrays, and each is null when the reply omits it.
        /// </summary>
        public string[] Directors;
        
        public string[] Cast;
        
        public string CoverArtID;
        
        public string CoverArt;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class AlbumDetailsResult : WSResult {
        
        public string Title;
        
        public string Artist;
        
        public string Review;
        
        /// <summary>
        /// ReleaseDate and Length are strings, so no date or duration parsing happens here.
        /// </summary>
        public string ReleaseDate;
        
        public string Length;
        
        public string Label;
        
        public string CoverArtID;
        
        public string CoverArt;
        
        /// <summary>
        /// Tracks arrives null, not empty, when the reply has no Tracks element.
        /// </summary>
        public Track[] Tracks;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class MovieSearchResult : WSResult {
        
        /// <summary>
        /// Null when the search reply contains no Movies element.
        /// </summary>
        public Movie[] Movies;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class MusicSearchResult : WSResult {
        
        /// <summary>
        /// Null when the search reply contains no Albums element.
        /// </summary>
        public Album[] Albums;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class CoverArtResult : WSResult {
        
        /// <summary>
        /// Null when the reply contains no Covers element.
        /// </summary>
        public CoverArt[] Covers;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class ZipcodeResult : WSResult {
        
        /// <summary>
        /// All location fields are strings, so Latitude and Longitude must be parsed by the caller
        /// before any arithmetic.
        /// </summary>
        public string Zipcode;
        
        public string Latitude;
        
        public string Longitude;
        
        public string City;
        
        public string State;
        
        public string AreaCode;
        
        public string County;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public class StationsResult : WSResult {
        
        /// <summary>
        /// Stations and Images are independent arrays, and nothing in this class pairs their
        /// entries by position.
        /// </summary>
        public Station[] Stations;
        
        public StationImage[] Images;
    }
}
