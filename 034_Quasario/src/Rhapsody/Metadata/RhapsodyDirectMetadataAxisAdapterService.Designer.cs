namespace Quasario.Rhapsody.Metadata {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RhapsodyDirectMetadataSoapBinding", Namespace="urn:rhapsodydirectmetadata")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(LitePlaylistMetadata))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(AlbumReviewMetadata))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ImageSetMetadata))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(AlphaIndexPosition))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Sublist))]
    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getAlbumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getArtistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPlaylistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTracksOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAlbumOperationCompleted;
        
        private System.Threading.SendOrPostCallback getArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPlaylistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAlbumReviewOperationCompleted;
        
        private System.Threading.SendOrPostCallback getNewReleasesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getNewReleasesForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStaffPicksForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProgrammedStationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLiteTracksOperationCompleted;
        
        private System.Threading.SendOrPostCallback getGalleryForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getImagesForStationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLiteTrackOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRightsDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRightsFlagsKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback getImageCategoriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getVersionStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback getGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRootGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getInstantPlaylistBasedOnTracksOperationCompleted;
        
        private System.Threading.SendOrPostCallback getInstantPlaylistBasedOnTracks1OperationCompleted;
        
        private System.Threading.SendOrPostCallback getInstantPlaylistBasedOnArtistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getInstantPlaylistBasedOnArtists1OperationCompleted;
        
        private System.Threading.SendOrPostCallback getInstantPlaylistBasedOnTopTracksOperationCompleted;
        
        private System.Threading.SendOrPostCallback getInstantPlaylistBasedOnTopArtistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getInstantPlaylistBasedOnTopAlbumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getArtistByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLiteArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLiteArtistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLiteAlbumOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLiteAlbumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackByAlbumTrackNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackByArtistTrackNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackByAlbumArtistTrackNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackByAlbumArtistNamesTrackIndexOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllProgrammedStationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getIndexOfAllProgrammedStationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllProgrammedStationsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProgrammedStationsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getIndexOfAllProgrammedStationsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllProgrammedStationsForGenresOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProgrammedStationsForGenresOperationCompleted;
        
        private System.Threading.SendOrPostCallback getIndexOfAllProgrammedStationsForGenresOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTracksForPlaylistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTracksForPlaylistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopAlbumsForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopAlbumsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopAlbumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopArtistsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopArtistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopRadioStationsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopRadioStationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopTracksForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopTracksForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopTracksOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopAlbumsForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopAlbumsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopAlbumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopArtistsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopArtistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopRadioStationsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopRadioStationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopTracksForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopTracksForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopTracksOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPlaylistCategoriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopPlaylistsForPlaylistCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopPlaylistsForPlaylistCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopPlaylistsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopPlaylistsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopPlaylistsForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopPlaylistsForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTopPlaylistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTopPlaylistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPlaylistsJustAddedForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllPlaylistsJustAddedForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPlaylistsJustAddedForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllPlaylistsJustAddedForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPlaylistsJustAddedForPlaylistCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllPlaylistsJustAddedForPlaylistCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFeaturedPlaylistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getExclusiveAlbumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllExclusiveAlbumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStaffPicksOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllStaffPicksOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAlbumsJustAddedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllAlbumsJustAddedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getIndexOfAllAlbumsJustAddedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAlbumsJustAddedForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllAlbumsJustAddedForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getIndexOfAllAlbumsJustAddedForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllNewReleasesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getNewReleasesForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllNewReleasesForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTracksForGenreSamplerOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTracksForGenreSamplerOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTracksForArtistSamplerOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllTracksForArtistSamplerOperationCompleted;
        
        private System.Threading.SendOrPostCallback getArtistsForGenreByPriorityOperationCompleted;
        
        private System.Threading.SendOrPostCallback getIndexOfArtistsForGenreByPriorityOperationCompleted;
        
        private System.Threading.SendOrPostCallback getArtistsForNewReleasesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllArtistsForNewReleasesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllNewReleasesForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAffiliatedArtistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAffiliatedArtists1OperationCompleted;
        
        private System.Threading.SendOrPostCallback getArtistsForStaffPicksOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllArtistsForStaffPicksOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllStaffPicksForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllKeyAlbumsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getKeyAlbumsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllStaffPicksForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStaffPicksForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllKeyArtistsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getKeyArtistsForGenreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getImagesForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getImagesForAlbumOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllDynamicPlaylistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDynamicPlaylistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getIndexOfAllDynamicPlaylistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllSimilarAlbumsForAlbumOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSimilarAlbumsForAlbumOperationCompleted;
        
        private System.Threading.SendOrPostCallback getImageForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getImageForArtist1OperationCompleted;
        
        private System.Threading.SendOrPostCallback getImageForAlbumOperationCompleted;
        
        private System.Threading.SendOrPostCallback getImageForAlbum1OperationCompleted;
        
        private System.Threading.SendOrPostCallback getHotArtistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getHotGenresOperationCompleted;
        
        private System.Threading.SendOrPostCallback getHotChannelsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPrimaryGenreForArtistOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPrimaryGenreForAlbumOperationCompleted;

		private getAlbumsCompletedEventHandler getAlbumsCompletedEventHandlerDelegate;

		private getArtistsCompletedEventHandler getArtistsCompletedEventHandlerDelegate;

		private getPlaylistsCompletedEventHandler getPlaylistsCompletedEventHandlerDelegate;

		private getStationsCompletedEventHandler getStationsCompletedEventHandlerDelegate;

		private getTracksCompletedEventHandler getTracksCompletedEventHandlerDelegate;

		private getAlbumCompletedEventHandler getAlbumCompletedEventHandlerDelegate;

		private getArtistCompletedEventHandler getArtistCompletedEventHandlerDelegate;

		private getPlaylistCompletedEventHandler getPlaylistCompletedEventHandlerDelegate;

		private getTrackCompletedEventHandler getTrackCompletedEventHandlerDelegate;

		private getAlbumReviewCompletedEventHandler getAlbumReviewCompletedEventHandlerDelegate;

		private getNewReleasesCompletedEventHandler getNewReleasesCompletedEventHandlerDelegate;

		private getNewReleasesForArtistCompletedEventHandler getNewReleasesForArtistCompletedEventHandlerDelegate;

		private getStaffPicksForArtistCompletedEventHandler getStaffPicksForArtistCompletedEventHandlerDelegate;

		private getProgrammedStationsCompletedEventHandler getProgrammedStationsCompletedEventHandlerDelegate;

		private getLiteTracksCompletedEventHandler getLiteTracksCompletedEventHandlerDelegate;

		private getGalleryForArtistCompletedEventHandler getGalleryForArtistCompletedEventHandlerDelegate;

		private getImagesForStationCompletedEventHandler getImagesForStationCompletedEventHandlerDelegate;

		private getLiteTrackCompletedEventHandler getLiteTrackCompletedEventHandlerDelegate;

		private getRightsDescriptionCompletedEventHandler getRightsDescriptionCompletedEventHandlerDelegate;

		private getRightsFlagsKeyCompletedEventHandler getRightsFlagsKeyCompletedEventHandlerDelegate;

		private getImageCategoriesCompletedEventHandler getImageCategoriesCompletedEventHandlerDelegate;

		private getVersionStringCompletedEventHandler getVersionStringCompletedEventHandlerDelegate;

		private getGenreCompletedEventHandler getGenreCompletedEventHandlerDelegate;

		private getRootGenreCompletedEventHandler getRootGenreCompletedEventHandlerDelegate;

		private getInstantPlaylistBasedOnTracksCompletedEventHandler getInstantPlaylistBasedOnTracksCompletedEventHandlerDelegate;

		private getInstantPlaylistBasedOnTracks1CompletedEventHandler getInstantPlaylistBasedOnTracks1CompletedEventHandlerDelegate;

		private getInstantPlaylistBasedOnArtistsCompletedEventHandler getInstantPlaylistBasedOnArtistsCompletedEventHandlerDelegate;

		private getInstantPlaylistBasedOnArtists1CompletedEventHandler getInstantPlaylistBasedOnArtists1CompletedEventHandlerDelegate;

		private getInstantPlaylistBasedOnTopTracksCompletedEventHandler getInstantPlaylistBasedOnTopTracksCompletedEventHandlerDelegate;

		private getInstantPlaylistBasedOnTopArtistsCompletedEventHandler getInstantPlaylistBasedOnTopArtistsCompletedEventHandlerDelegate;

		private getInstantPlaylistBasedOnTopAlbumsCompletedEventHandler getInstantPlaylistBasedOnTopAlbumsCompletedEventHandlerDelegate;

		private getArtistByNameCompletedEventHandler getArtistByNameCompletedEventHandlerDelegate;

		private getLiteArtistCompletedEventHandler getLiteArtistCompletedEventHandlerDelegate;

		private getLiteArtistsCompletedEventHandler getLiteArtistsCompletedEventHandlerDelegate;

		private getLiteAlbumCompletedEventHandler getLiteAlbumCompletedEventHandlerDelegate;

		private getLiteAlbumsCompletedEventHandler getLiteAlbumsCompletedEventHandlerDelegate;

		private getTrackByAlbumTrackNamesCompletedEventHandler getTrackByAlbumTrackNamesCompletedEventHandlerDelegate;

		private getTrackByArtistTrackNamesCompletedEventHandler getTrackByArtistTrackNamesCompletedEventHandlerDelegate;

		private getTrackByAlbumArtistTrackNamesCompletedEventHandler getTrackByAlbumArtistTrackNamesCompletedEventHandlerDelegate;

		private getTrackByAlbumArtistNamesTrackIndexCompletedEventHandler getTrackByAlbumArtistNamesTrackIndexCompletedEventHandlerDelegate;

		private getStationCompletedEventHandler getStationCompletedEventHandlerDelegate;

		private getAllProgrammedStationsCompletedEventHandler getAllProgrammedStationsCompletedEventHandlerDelegate;

		private getIndexOfAllProgrammedStationsCompletedEventHandler getIndexOfAllProgrammedStationsCompletedEventHandlerDelegate;

		private getAllProgrammedStationsForGenreCompletedEventHandler getAllProgrammedStationsForGenreCompletedEventHandlerDelegate;

		private getProgrammedStationsForGenreCompletedEventHandler getProgrammedStationsForGenreCompletedEventHandlerDelegate;

		private getIndexOfAllProgrammedStationsForGenreCompletedEventHandler getIndexOfAllProgrammedStationsForGenreCompletedEventHandlerDelegate;

		private getAllProgrammedStationsForGenresCompletedEventHandler getAllProgrammedStationsForGenresCompletedEventHandlerDelegate;

		private getProgrammedStationsForGenresCompletedEventHandler getProgrammedStationsForGenresCompletedEventHandlerDelegate;

		private getIndexOfAllProgrammedStationsForGenresCompletedEventHandler getIndexOfAllProgrammedStationsForGenresCompletedEventHandlerDelegate;

		private getTracksForPlaylistCompletedEventHandler getTracksForPlaylistCompletedEventHandlerDelegate;

		private getAllTracksForPlaylistCompletedEventHandler getAllTracksForPlaylistCompletedEventHandlerDelegate;

		private getTopAlbumsForArtistCompletedEventHandler getTopAlbumsForArtistCompletedEventHandlerDelegate;

		private getTopAlbumsForGenreCompletedEventHandler getTopAlbumsForGenreCompletedEventHandlerDelegate;

		private getTopAlbumsCompletedEventHandler getTopAlbumsCompletedEventHandlerDelegate;

		private getTopArtistsForGenreCompletedEventHandler getTopArtistsForGenreCompletedEventHandlerDelegate;

		private getTopArtistsCompletedEventHandler getTopArtistsCompletedEventHandlerDelegate;

		private getTopRadioStationsForGenreCompletedEventHandler getTopRadioStationsForGenreCompletedEventHandlerDelegate;

		private getTopRadioStationsCompletedEventHandler getTopRadioStationsCompletedEventHandlerDelegate;

		private getTopTracksForArtistCompletedEventHandler getTopTracksForArtistCompletedEventHandlerDelegate;

		private getTopTracksForGenreCompletedEventHandler getTopTracksForGenreCompletedEventHandlerDelegate;

		private getTopTracksCompletedEventHandler getTopTracksCompletedEventHandlerDelegate;

		private getAllTopAlbumsForArtistCompletedEventHandler getAllTopAlbumsForArtistCompletedEventHandlerDelegate;

		private getAllTopAlbumsForGenreCompletedEventHandler getAllTopAlbumsForGenreCompletedEventHandlerDelegate;

		private getAllTopAlbumsCompletedEventHandler getAllTopAlbumsCompletedEventHandlerDelegate;

		private getAllTopArtistsForGenreCompletedEventHandler getAllTopArtistsForGenreCompletedEventHandlerDelegate;

		private getAllTopArtistsCompletedEventHandler getAllTopArtistsCompletedEventHandlerDelegate;

		private getAllTopRadioStationsForGenreCompletedEventHandler getAllTopRadioStationsForGenreCompletedEventHandlerDelegate;

		private getAllTopRadioStationsCompletedEventHandler getAllTopRadioStationsCompletedEventHandlerDelegate;

		private getAllTopTracksForArtistCompletedEventHandler getAllTopTracksForArtistCompletedEventHandlerDelegate;

		private getAllTopTracksForGenreCompletedEventHandler getAllTopTracksForGenreCompletedEventHandlerDelegate;

		private getAllTopTracksCompletedEventHandler getAllTopTracksCompletedEventHandlerDelegate;

		private getPlaylistCategoriesCompletedEventHandler getPlaylistCategoriesCompletedEventHandlerDelegate;

		private getTopPlaylistsForPlaylistCategoryCompletedEventHandler getTopPlaylistsForPlaylistCategoryCompletedEventHandlerDelegate;

		private getAllTopPlaylistsForPlaylistCategoryCompletedEventHandler getAllTopPlaylistsForPlaylistCategoryCompletedEventHandlerDelegate;

		private getTopPlaylistsForGenreCompletedEventHandler getTopPlaylistsForGenreCompletedEventHandlerDelegate;

		private getAllTopPlaylistsForGenreCompletedEventHandler getAllTopPlaylistsForGenreCompletedEventHandlerDelegate;

		private getTopPlaylistsForUserCompletedEventHandler getTopPlaylistsForUserCompletedEventHandlerDelegate;

		private getAllTopPlaylistsForUserCompletedEventHandler getAllTopPlaylistsForUserCompletedEventHandlerDelegate;

		private getTopPlaylistsCompletedEventHandler getTopPlaylistsCompletedEventHandlerDelegate;

		private getAllTopPlaylistsCompletedEventHandler getAllTopPlaylistsCompletedEventHandlerDelegate;

		private getPlaylistsJustAddedForUserCompletedEventHandler getPlaylistsJustAddedForUserCompletedEventHandlerDelegate;

		private getAllPlaylistsJustAddedForUserCompletedEventHandler getAllPlaylistsJustAddedForUserCompletedEventHandlerDelegate;

		private getPlaylistsJustAddedForGenreCompletedEventHandler getPlaylistsJustAddedForGenreCompletedEventHandlerDelegate;

		private getAllPlaylistsJustAddedForGenreCompletedEventHandler getAllPlaylistsJustAddedForGenreCompletedEventHandlerDelegate;

		private getPlaylistsJustAddedForPlaylistCategoryCompletedEventHandler getPlaylistsJustAddedForPlaylistCategoryCompletedEventHandlerDelegate;

		private getAllPlaylistsJustAddedForPlaylistCategoryCompletedEventHandler getAllPlaylistsJustAddedForPlaylistCategoryCompletedEventHandlerDelegate;

		private getFeaturedPlaylistsCompletedEventHandler getFeaturedPlaylistsCompletedEventHandlerDelegate;

		private getExclusiveAlbumsCompletedEventHandler getExclusiveAlbumsCompletedEventHandlerDelegate;

		private getAllExclusiveAlbumsCompletedEventHandler getAllExclusiveAlbumsCompletedEventHandlerDelegate;

		private getStaffPicksCompletedEventHandler getStaffPicksCompletedEventHandlerDelegate;

		private getAllStaffPicksCompletedEventHandler getAllStaffPicksCompletedEventHandlerDelegate;

		private getAlbumsJustAddedCompletedEventHandler getAlbumsJustAddedCompletedEventHandlerDelegate;

		private getAllAlbumsJustAddedCompletedEventHandler getAllAlbumsJustAddedCompletedEventHandlerDelegate;

		private getIndexOfAllAlbumsJustAddedCompletedEventHandler getIndexOfAllAlbumsJustAddedCompletedEventHandlerDelegate;

		private getAlbumsJustAddedForGenreCompletedEventHandler getAlbumsJustAddedForGenreCompletedEventHandlerDelegate;

		private getAllAlbumsJustAddedForGenreCompletedEventHandler getAllAlbumsJustAddedForGenreCompletedEventHandlerDelegate;

		private getIndexOfAllAlbumsJustAddedForGenreCompletedEventHandler getIndexOfAllAlbumsJustAddedForGenreCompletedEventHandlerDelegate;

		private getAllNewReleasesCompletedEventHandler getAllNewReleasesCompletedEventHandlerDelegate;

		private getNewReleasesForGenreCompletedEventHandler getNewReleasesForGenreCompletedEventHandlerDelegate;

		private getAllNewReleasesForGenreCompletedEventHandler getAllNewReleasesForGenreCompletedEventHandlerDelegate;

		private getTracksForGenreSamplerCompletedEventHandler getTracksForGenreSamplerCompletedEventHandlerDelegate;

		private getAllTracksForGenreSamplerCompletedEventHandler getAllTracksForGenreSamplerCompletedEventHandlerDelegate;

		private getTracksForArtistSamplerCompletedEventHandler getTracksForArtistSamplerCompletedEventHandlerDelegate;

		private getAllTracksForArtistSamplerCompletedEventHandler getAllTracksForArtistSamplerCompletedEventHandlerDelegate;

		private getArtistsForGenreByPriorityCompletedEventHandler getArtistsForGenreByPriorityCompletedEventHandlerDelegate;

		private getIndexOfArtistsForGenreByPriorityCompletedEventHandler getIndexOfArtistsForGenreByPriorityCompletedEventHandlerDelegate;

		private getArtistsForNewReleasesCompletedEventHandler getArtistsForNewReleasesCompletedEventHandlerDelegate;

		private getAllArtistsForNewReleasesCompletedEventHandler getAllArtistsForNewReleasesCompletedEventHandlerDelegate;

		private getAllNewReleasesForArtistCompletedEventHandler getAllNewReleasesForArtistCompletedEventHandlerDelegate;

		private getAffiliatedArtistsCompletedEventHandler getAffiliatedArtistsCompletedEventHandlerDelegate;

		private getAffiliatedArtists1CompletedEventHandler getAffiliatedArtists1CompletedEventHandlerDelegate;

		private getArtistsForStaffPicksCompletedEventHandler getArtistsForStaffPicksCompletedEventHandlerDelegate;

		private getAllArtistsForStaffPicksCompletedEventHandler getAllArtistsForStaffPicksCompletedEventHandlerDelegate;

		private getAllStaffPicksForArtistCompletedEventHandler getAllStaffPicksForArtistCompletedEventHandlerDelegate;

		private getAllKeyAlbumsForGenreCompletedEventHandler getAllKeyAlbumsForGenreCompletedEventHandlerDelegate;

		private getKeyAlbumsForGenreCompletedEventHandler getKeyAlbumsForGenreCompletedEventHandlerDelegate;

		private getAllStaffPicksForGenreCompletedEventHandler getAllStaffPicksForGenreCompletedEventHandlerDelegate;

		private getStaffPicksForGenreCompletedEventHandler getStaffPicksForGenreCompletedEventHandlerDelegate;

		private getAllKeyArtistsForGenreCompletedEventHandler getAllKeyArtistsForGenreCompletedEventHandlerDelegate;

		private getKeyArtistsForGenreCompletedEventHandler getKeyArtistsForGenreCompletedEventHandlerDelegate;

		private getImagesForArtistCompletedEventHandler getImagesForArtistCompletedEventHandlerDelegate;

		private getImagesForAlbumCompletedEventHandler getImagesForAlbumCompletedEventHandlerDelegate;

		private getAllDynamicPlaylistsCompletedEventHandler getAllDynamicPlaylistsCompletedEventHandlerDelegate;

		private getDynamicPlaylistsCompletedEventHandler getDynamicPlaylistsCompletedEventHandlerDelegate;

		private getIndexOfAllDynamicPlaylistsCompletedEventHandler getIndexOfAllDynamicPlaylistsCompletedEventHandlerDelegate;

		private getAllSimilarAlbumsForAlbumCompletedEventHandler getAllSimilarAlbumsForAlbumCompletedEventHandlerDelegate;

		private getSimilarAlbumsForAlbumCompletedEventHandler getSimilarAlbumsForAlbumCompletedEventHandlerDelegate;

		private getImageForArtistCompletedEventHandler getImageForArtistCompletedEventHandlerDelegate;

		private getImageForArtist1CompletedEventHandler getImageForArtist1CompletedEventHandlerDelegate;

		private getImageForAlbumCompletedEventHandler getImageForAlbumCompletedEventHandlerDelegate;

		private getImageForAlbum1CompletedEventHandler getImageForAlbum1CompletedEventHandlerDelegate;

		private getHotArtistsCompletedEventHandler getHotArtistsCompletedEventHandlerDelegate;

		private getHotGenresCompletedEventHandler getHotGenresCompletedEventHandlerDelegate;

		private getHotChannelsCompletedEventHandler getHotChannelsCompletedEventHandlerDelegate;

		private getPrimaryGenreForArtistCompletedEventHandler getPrimaryGenreForArtistCompletedEventHandlerDelegate;

		private getPrimaryGenreForAlbumCompletedEventHandler getPrimaryGenreForAlbumCompletedEventHandlerDelegate;

		/// <remarks/>
		public RhapsodyDirectMetadataAxisAdapterService() {
			this.Url = "http://direct.rhapsody.com/metadata/services/RhapsodyDirectMetadata";
		}

		/// <remarks/>
		public event getAlbumsCompletedEventHandler getAlbumsCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getAlbumsCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getAlbumsCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getArtistsCompletedEventHandler getArtistsCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getArtistsCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getArtistsCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getPlaylistsCompletedEventHandler getPlaylistsCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getPlaylistsCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getPlaylistsCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getStationsCompletedEventHandler getStationsCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getStationsCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getStationsCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getTracksCompletedEventHandler getTracksCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getTracksCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getTracksCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getAlbumCompletedEventHandler getAlbumCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getAlbumCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getAlbumCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getArtistCompletedEventHandler getArtistCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getArtistCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getArtistCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getPlaylistCompletedEventHandler getPlaylistCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getPlaylistCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getPlaylistCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getTrackCompletedEventHandler getTrackCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getTrackCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getTrackCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getAlbumReviewCompletedEventHandler getAlbumReviewCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getAlbumReviewCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getAlbumReviewCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getNewReleasesCompletedEventHandler getNewReleasesCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getNewReleasesCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getNewReleasesCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getNewReleasesForArtistCompletedEventHandler getNewReleasesForArtistCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getNewReleasesForArtistCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getNewReleasesForArtistCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getStaffPicksForArtistCompletedEventHandler getStaffPicksForArtistCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getStaffPicksForArtistCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getStaffPicksForArtistCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getProgrammedStationsCompletedEventHandler getProgrammedStationsCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getProgrammedStationsCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getProgrammedStationsCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getLiteTracksCompletedEventHandler getLiteTracksCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getLiteTracksCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getLiteTracksCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getGalleryForArtistCompletedEventHandler getGalleryForArtistCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getGalleryForArtistCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getGalleryForArtistCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getImagesForStationCompletedEventHandler getImagesForStationCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getImagesForStationCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getImagesForStationCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getLiteTrackCompletedEventHandler getLiteTrackCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getLiteTrackCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getLiteTrackCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getRightsDescriptionCompletedEventHandler getRightsDescriptionCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getRightsDescriptionCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getRightsDescriptionCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getRightsFlagsKeyCompletedEventHandler getRightsFlagsKeyCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getRightsFlagsKeyCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getRightsFlagsKeyCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getImageCategoriesCompletedEventHandler getImageCategoriesCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getImageCategoriesCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getImageCategoriesCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getVersionStringCompletedEventHandler getVersionStringCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getVersionStringCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getVersionStringCompletedEventHandlerDelegate -= value;
			}
		}
		
		/// <remarks/>
		public event getGenreCompletedEventHandler getGenreCompleted {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getGenreCompletedEventHandlerDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getGenreCompletedEventHandlerDelegate -= value;
			}
		}
	}
}
