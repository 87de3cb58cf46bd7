namespace MINEVEX.DeploymentCore.Properties {
    using MINEVEX.DeploymentCore.Messages;
    public class ServerSideMessagesResources {
        
        /// <summary>
        /// The SourceName constant shows the name of environment in which resources must be extracted.
        /// </summary>
        public const string SourceName = "CESM Server";

        /// <summary>
        /// Gets a resource string by its name.
        /// </summary>
        /// <param name="name">The name of the resource.</param>
        /// <returns>The resource string.</returns>
        public static string GetString(string name) {
            return resourceMan.GetString(name);
        }

        /// <summary>
        /// Gets a resource string by its name for the given culture.
        /// </summary>
        /// <param name="name">The name of the resource.</param>
        /// <param name="cultureInfo">The culture the resource is looked up for.</param>
        /// <returns>The resource string.</returns>
        public static string GetString(string name, System.Globalization.CultureInfo cultureInfo) {
            return resourceMan.GetString(name, cultureInfo);
        }
        
        private static readonly global::MINEVEX.DeploymentCore.Messages.ExtendedResourceManager resourceMan = new global::MINEVEX.DeploymentCore.Messages.ExtendedResourceManager("MINEVEX.DeploymentCore.Properties.ServerSideMessagesResources", typeof(ServerSideMessagesResources).Assembly);

        /// <summary>
        /// Gets a ResourceText entity that represents replaceable literal accept.
        /// </summary>
        /// <returns>A ResourceText entity that represents replaceable literal.</returns>
        public static readonly ResourceText AcceptLiteral = resourceMan.GetResourceText(SourceName, "AcceptLiteral");

        /// <summary>
        /// Gets a ResourceText entity that represents message shown by history viewer dialog when the installation time out.
        /// </summary>
        /// <returns>A ResourceText entity that represents message shown by history viewer dialog when the installation time out.</returns>
        public static readonly ResourceText InstallationTimeoutMessage = resourceMan.GetResourceText(SourceName, "InstallationTimeoutMessage");

        /// <summary>
        /// Gets a ResourceText entity that represents replaceable literal decline.
        /// </summary>
        /// <returns>A ResourceText entity that represents replaceable literal.</returns>
        public static readonly ResourceText DeclineLiteral = resourceMan.GetResourceText(SourceName, "DeclineLiteral");

        /// <summary>
        /// Gets a ResourceText entity that represents format of message that notifies system administrattor about update request .
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message that notifies system administrattor about update request .</returns>
        public static readonly ResourceText NewVersionRequestMessageFormat = resourceMan.GetResourceText(SourceName, "NewVersionRequestMessageFormat");

        /// <summary>
        /// Gets a ResourceText entity that represents replaceable literal no.
        /// </summary>
        /// <returns>A ResourceText entity that represents replaceable literal no.</returns>
        public static readonly ResourceText NoLiteral = resourceMan.GetResourceText(SourceName, "NoLiteral");

        /// <summary>
        /// Gets a ResourceText entity that represents replaceable literal yes.
        /// </summary>
        /// <returns>A ResourceText entity that represents replaceable literal yes.</returns>
        public static readonly ResourceText YesLiteral = resourceMan.GetResourceText(SourceName, "YesLiteral");

        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that warns about absence of a computer in the Active Directory by name.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that warns about absence of a computer in the Active Directory by name.</returns>
        public static readonly ResourceText DirectoryComputerNotFoundFormat = resourceMan.GetResourceText(SourceName, "DirectoryComputerNotFoundFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message text about establishing of connection with a computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about establishing of connection with a computer.</returns>
        public static readonly ResourceText ComputerTryConnect = resourceMan.GetResourceText(SourceName, "ComputerTryConnect");

        /// <summary>
        /// Gets a ResourceText entity that represents message text about license being not available.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about license being not available.</returns>
        public static readonly ResourceText LicenseInvalidMessage = resourceMan.GetResourceText(SourceName, "LicenseInvalidMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that warns about exceeded limited number of controlled products.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that warns about exceeded limited number of controlled products.</returns>
        public static readonly ResourceText ProductsOverflowMessageFormat = resourceMan.GetResourceText(SourceName, "ProductsOverflowMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that warns about ending of period of license in days.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that warns about ending of period of license in days.</returns>
        public static readonly ResourceText ExpirationInDaysWarningMessageFormat = resourceMan.GetResourceText(SourceName, "ExpirationInDaysWarningMessageFormat");

        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that warns about ending of period of license in hours.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that warns about ending of period of license in hours.</returns>
        public static readonly ResourceText ExpirationInHoursWarningMessageFormat = resourceMan.GetResourceText(SourceName, "ExpirationInHoursWarningMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that warns about exceeded limited number of controlled computers.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that warns about exceeded limited number of controlled computers.</returns>
        public static readonly ResourceText ComputersOverflowMessageFormat = resourceMan.GetResourceText(SourceName, "ComputersOverflowMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that warns about exceeded limited number of controlled products for warranty checking.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that warns about exceeded limited number of controlled products for warranty checking.</returns>
        public static readonly ResourceText WarrantyOverflowMessageFormat = resourceMan.GetResourceText(SourceName, "WarrantyOverflowMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message text not  updated about descent of  computer agent installation process.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text not  updated about descent of  computer agent installation process.</returns>
        public static readonly ResourceText DescentInstallAgentSuccess = resourceMan.GetResourceText(SourceName, "DescentInstallAgentSuccess");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message text updated about descent of  computer agent installation process.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text updated about descent of  computer agent installation process.</returns>
        public static readonly ResourceText DescentInstallAgentSuccessUpdated = resourceMan.GetResourceText(SourceName, "DescentInstallAgentSuccessUpdated");

        /// <summary>
        /// Gets a ResourceText entity that represents message text about descent of computer agent uninstallation process.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about descent of computer agent uninstallation process.</returns>
        public static readonly ResourceText DescentUninstallAgentSuccess = resourceMan.GetResourceText(SourceName, "DescentUninstallAgentSuccess");

        /// <summary>
        /// Gets a ResourceText entity that represents message text about computer having to be managed to perform agent installation.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about computer having to be managed to perform agent installation.</returns>
        public static readonly ResourceText ComputerShoudBeManagedToPerformAgentInstallationMessage = resourceMan.GetResourceText(SourceName, "ComputerShoudBeManagedToPerformAgentInstallationMessage");

        /// <summary>
        /// Gets a ResourceText entity that represents message text about computer having to be managed to perform agent uninstallation.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about computer having to be managed to perform agent uninstallation.</returns>
        public static readonly ResourceText ComputerShoudBeManagedToPerformAgentUninstallationMessage = resourceMan.GetResourceText(SourceName, "ComputerShoudBeManagedToPerformAgentUninstallationMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about DNS-name mismatch.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about DNS-name mismatch.</returns>
        public static readonly ResourceText DirectoryComputerDnsDifferFormat = resourceMan.GetResourceText(SourceName, "DirectoryComputerDnsDifferFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about IP address mismatch.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about IP address mismatch.</returns>
        public static readonly ResourceText DirectoryComputerIPDifferFormat = resourceMan.GetResourceText(SourceName, "DirectoryComputerIPDifferFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about agent version being outdated.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about agent version being outdated.</returns>
        public static readonly ResourceText DirectoryComputerAgentVersionOutdatedFormat = resourceMan.GetResourceText(SourceName, "DirectoryComputerAgentVersionOutdatedFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about activity of update of computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about activity of update of computer.</returns>
        public static readonly ResourceText UpdateAvailableMessageFormat = resourceMan.GetResourceText(SourceName, "UpdateAvailableMessageFormat");

        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about lose connection with computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about lose connection with computer.</returns>
        public static readonly ResourceText NetworkLostMessageFormat = resourceMan.GetResourceText(SourceName, "NetworkLostMessageFormat");

        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about succeeded download of installation of product.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about succeeded download of installation of product.</returns>
        public static readonly ResourceText PackageDownloadedMessageFormat = resourceMan.GetResourceText(SourceName, "PackageDownloadedMessageFormat");

        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about failure of download of installation of product.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about failure of download of installation of product.</returns>
        public static readonly ResourceText PackageDownloadingFailWithReasonMessageFormat = resourceMan.GetResourceText(SourceName, "PackageDownloadingFailWithReasonMessageFormat");

        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about activity of download of installation of product.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about activity of download of installation of product.</returns>
        public static readonly ResourceText PackageDownloadingMessageFormat = resourceMan.GetResourceText(SourceName, "PackageDownloadingMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about installation package not being found.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about installation package not being found.</returns>
        public static readonly ResourceText PackageNotFoundMessageFormat = resourceMan.GetResourceText(SourceName, "PackageNotFoundMessageFormat");

        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about broken installation file.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about broken installation file.</returns>
        public static readonly ResourceText PackageFileIsCorruptedOrIsNotTheOriginalOneFormat = resourceMan.GetResourceText(SourceName, "PackageFileIsCorruptedOrIsNotTheOriginalOneFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about availability of already downloaded product installation.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about availability of already downloaded product installation.</returns>
        public static readonly ResourceText ProductIsAlreadyDownloadedMessageFormat = resourceMan.GetResourceText(SourceName, "ProductIsAlreadyDownloadedMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about warranty disabling on computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about warranty disabling on computer.</returns>
        public static readonly ResourceText WarrantyDisabledOnComputerMessageFormat = resourceMan.GetResourceText(SourceName, "WarrantyDisabledOnComputerMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about activity of warranty of computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about activity of warranty of computer.</returns>
        public static readonly ResourceText WarrantyExpiredWithSolutionMessageFormat = resourceMan.GetResourceText(SourceName, "WarrantyExpiredWithSolutionMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about warranty linking to computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about warranty linking to computer.</returns>
        public static readonly ResourceText WarrantyActivatedOnComputerMessageFormat = resourceMan.GetResourceText(SourceName, "WarrantyActivatedOnComputerMessageFormat");

        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about failure of activating warranty linking to computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about failure of activating warranty linking to computer.</returns>
        public static readonly ResourceText CannotEnableWarrantyOnComputerMessageFormat = resourceMan.GetResourceText(SourceName, "CannotEnableWarrantyOnComputerMessageFormat");

        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about restoring of warranty on computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about restoring of warranty on computer.</returns>
        public static readonly ResourceText WarrantyRestoredOnComputerMessageFormat = resourceMan.GetResourceText(SourceName, "WarrantyRestoredOnComputerMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about damage of warranty on computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about damage of warranty on computer.</returns>
        public static readonly ResourceText WarrantyCorruptedOnComputerMessageFormat = resourceMan.GetResourceText(SourceName, "WarrantyCorruptedOnComputerMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message, that notifies about checking of warranty on computer when transaction was terminated because of failure of request.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message, that notifies about checking of warranty on computer when transaction was terminated because of failure of request.</returns>
        public static readonly ResourceText RequestAnswerFailedOnComputerMessageFormat = resourceMan.GetResourceText(SourceName, "RequestAnswerFailedOnComputerMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message text about internal error: ActionPerformedFactory is not found, signaling agent communication layer inconsistency.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about internal error: ActionPerformedFactory is not found, signaling agent communication layer inconsistency.</returns>
        public static readonly ResourceText AgnCoreActionFactoryNotFound = resourceMan.GetResourceText(SourceName, "AgnCore_ActionFactoryNotFound");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message text about impossibility of performing command because computer has incompatible version of agent program.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about impossibility of performing command because computer has incompatible version of agent program.</returns>
        public static readonly ResourceText CesmIncompatibleAgentVersion = resourceMan.GetResourceText(SourceName, "CesmIncompatibleAgentVersion");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message text about impossibility of performing command because agent is not running on computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about impossibility of performing command because agent is not running on computer.</returns>
        public static readonly ResourceText CesmActionFailedNotRunningOnAgent = resourceMan.GetResourceText(SourceName, "CesmActionFailedNotRunningOnAgent");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message text about completion of command with special "success" code.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about completion of command with special "success" code.</returns>
        public static readonly ResourceText CesmOK = resourceMan.GetResourceText(SourceName, "CesmOK");

        /// <summary>
        /// Gets a ResourceText entity that represents message text about timeout of waiting for return of command completion code.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about timeout of waiting for return of command completion code.</returns>
        public static readonly ResourceText CesmTimeout = resourceMan.GetResourceText(SourceName, "CesmTimeout");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about about failure to request computer wake up because it already woke up.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about about failure to request computer wake up because it already woke up.</returns>
        public static readonly ResourceText CesmComputerIsAlreadyOnlineFormat = resourceMan.GetResourceText(SourceName, "CesmComputerIsAlreadyOnlineFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message text about inability of remote sending of wake-up network packet because target computer has not registered network adapters.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about inability of remote sending of wake-up network packet because target computer has not registered network adapters.</returns>
        public static readonly ResourceText CesmUnknownMacAddress = resourceMan.GetResourceText(SourceName, "CesmUnknownMacAddress");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message text about inability of remote sending of wake-up network packet because of server internal network error.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text about inability of remote sending of wake-up network packet because of server internal network error.</returns>
        public static readonly ResourceText CesmFailedToSendNetworkPacket = resourceMan.GetResourceText(SourceName, "CesmFailedToSendNetworkPacket");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about failure of choice of action because impossibility of defining of state of computer caused by a server failure.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about failure of choice of action because impossibility of defining of state of computer caused by a server failure.</returns>
        public static readonly ResourceText CesmActualStateIsUnknownServerError = resourceMan.GetResourceText(SourceName, "CesmActualStateIsUnknownServerError");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about failure of uninstallation of agent.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about failure of uninstallation of agent.</returns>
        public static readonly ResourceText AgentUninstallationFailedMessage = resourceMan.GetResourceText(SourceName, "AgentUninstallationFailedMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about successful uninstallation of agent.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about successful uninstallation of agent.</returns>
        public static readonly ResourceText AgentUninstallationSucceededMessage = resourceMan.GetResourceText(SourceName, "AgentUninstallationSucceededMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about presence of latest agent version.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about presence of latest agent version.</returns>
        public static readonly ResourceText AgentIsUptodateMessage = resourceMan.GetResourceText(SourceName, "AgentIsUptodateMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about failure of updating of agent.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about failure of updating of agent.</returns>
        public static readonly ResourceText AgentUpdateFailedMessage = resourceMan.GetResourceText(SourceName, "AgentUpdateFailedMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about exclusion antiviral program from warranty state control.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about exclusion antiviral program from warranty state control.</returns>
        public static readonly ResourceText IgnoreExternalWarrantyStatus = resourceMan.GetResourceText(SourceName, "IgnoreExternalWarrantyStatus");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about confirmation of antiviral program state control compatibility status.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about confirmation of antiviral program state control compatibility status.</returns>
        public static readonly ResourceText OkExternalWarrantyStatus = resourceMan.GetResourceText(SourceName, "OkExternalWarrantyStatus");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about status of performing warranty state control.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about status of performing warranty state control.</returns>
        public static readonly ResourceText PendingExternalWarrantyStatus = resourceMan.GetResourceText(SourceName, "PendingExternalWarrantyStatus");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about AV-bases being out of date and describes reason of warranty violation.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about AV-bases being out of date and describes reason of warranty violation.</returns>
        public static readonly ResourceText WarrantyAvBasesOutdatedMessage = resourceMan.GetResourceText(SourceName, "WarrantyAvBasesOutdatedMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about failure of keeping up to date AV-bases of any  engines and describes reason of warranty violation.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about failure of keeping up to date AV-bases of any  engines and describes reason of warranty violation.</returns>
        public static readonly ResourceText WarrantyCisFailedMessage = resourceMan.GetResourceText(SourceName, "WarrantyCisFailedMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about presence of virus during antiviral scanning and describes reason of warranty violation.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about presence of virus during antiviral scanning and describes reason of warranty violation.</returns>
        public static readonly ResourceText WarrantyComputerInfectedMessage = resourceMan.GetResourceText(SourceName, "WarrantyComputerInfectedMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about expiration of license and describes reason of warranty violation.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about expiration of license and describes reason of warranty violation.</returns>
        public static readonly ResourceText WarrantyLicenseExpiredMessage = resourceMan.GetResourceText(SourceName, "WarrantyLicenseExpiredMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about AV-bases being out of date and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about AV-bases being out of date and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemAvBasesOutdatedMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemAvBasesOutdatedMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about absence of antiviral program and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about absence of antiviral program and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemAvNotInstalledMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemAvNotInstalledMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about failure of keeping up to date AV-bases of any  engines and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about failure of keeping up to date AV-bases of any  engines and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemAvNotAllCisEnginesReadyMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemAvNotAllCisEnginesReadyMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about out of protection state of computer of antiviral scanning and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about out of protection state of computer of antiviral scanning and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemAntivirusDisabledMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemAntivirusDisabledMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about out of work status of component Preactive protection and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about out of work status of component Preactive protection and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemDefensePlusDisabledMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemDefensePlusDisabledMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about firewall shutdown and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about firewall shutdown and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemFirewallDisabledMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemFirewallDisabledMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about exceeding the operation term of the mode "Local" and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about exceeding the operation term of the mode "Local" and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemCisInLocalModeMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemCisInLocalModeMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about error of connection to the storage"CIS public" and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about error of connection to the storage"CIS public" and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemCispublicErrorMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemCispublicErrorMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about absence of connection to Internet and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about absence of connection to Internet and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemCisNotConnectedMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemCisNotConnectedMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about presence of virus during antiviral scanning and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about presence of virus during antiviral scanning and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemComputerInfectedMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemComputerInfectedMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about expiration of license and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about expiration of license and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemLicenseExpiredMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemLicenseExpiredMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about current account being not logged and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about current account being not logged and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemLoggedOffModeMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemLoggedOffModeMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about computer being not registered  in CIS and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about computer being not registered  in CIS and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemNotSupportedInCisMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemNotSupportedInCisMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about failure of performing antiviral scanning and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about failure of performing antiviral scanning and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemScanFailedMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemScanFailedMessage");

        /// <summary>
        /// Gets a ResourceText entity that represents format of message about unknown error and describes reason of lost of protection.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about unknown error and describes reason of lost of protection.</returns>
        public static readonly ResourceText WarrantyProblemUnknownErrorMessage = resourceMan.GetResourceText(SourceName, "WarrantyProblemUnknownErrorMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about unknown error and describes state of client of CIS.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about unknown error  and describes state of client of CIS.</returns>
        public static readonly ResourceText WarrantyUndefinedErrorMessage = resourceMan.GetResourceText(SourceName, "WarrantyUndefinedErrorMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about unknown error that has occured.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about unknown error that has occured.</returns>
        public static readonly ResourceText UnknownErrorMessage = resourceMan.GetResourceText(SourceName, "UnknownErrorMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about unknown product.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about unknown product.</returns>
        public static readonly ResourceText UnknownProductMessage = resourceMan.GetResourceText(SourceName, "UnknownProductMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about failure to resolve target computer host name.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about failure to resolve target computer host name.</returns>
        public static readonly ResourceText CannotResolveHostMessage = resourceMan.GetResourceText(SourceName, "CannotResolveHostMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents recommendations how to proceed after failing to resolve target computer name.
        /// </summary>
        /// <returns>A ResourceText entity that represents recommendations how to proceed after failing to resolve target computer name.</returns>
        public static readonly ResourceText CannotResolveHostSuggestionMessage = resourceMan.GetResourceText(SourceName, "CannotResolveHostSuggestionMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about login problem.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about login problem.</returns>
        public static readonly ResourceText LoginProblemMessage = resourceMan.GetResourceText(SourceName, "LoginProblemMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents recommendations how to proceed after login problem.
        /// </summary>
        /// <returns>A ResourceText entity that represents recommendations how to proceed after login problem.</returns>
        public static readonly ResourceText LoginProblemSuggestionMessage = resourceMan.GetResourceText(SourceName, "LoginProblemSuggestionMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about failure to login on remote computer because of invalid user name specified.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about failure to login on remote computer because of invalid user name specified.</returns>
        public static readonly ResourceText InvalidUserNameMessage = resourceMan.GetResourceText(SourceName, "InvalidUserNameMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about failure to login on remote computer because of invalid user name or password specified.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about failure to login on remote computer because of invalid user name or password specified.</returns>
        public static readonly ResourceText InvalidUserNameOrPasswordMessage = resourceMan.GetResourceText(SourceName, "InvalidUserNameOrPasswordMessage");

        /// <summary>
        /// Gets a ResourceText entity that represents recommendations how to proceed after login wit invalid user name or password.
        /// </summary>
        /// <returns>A ResourceText entity that represents recommendations how to proceed after login wit invalid user name or password.</returns>
        public static readonly ResourceText InvalidUserNameOrPasswordSuggestionMessage = resourceMan.GetResourceText(SourceName, "InvalidUserNameOrPasswordSuggestionMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about target computer not responding in a period of time established by the system.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about target computer not responding in a period of time established by the system.</returns>
        public static readonly ResourceText TargetComputerNotRespondingMessage = resourceMan.GetResourceText(SourceName, "TargetComputerNotRespondingMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents recommendations how to proceed if remote computer is not responding within given period of time.
        /// </summary>
        /// <returns>A ResourceText entity that represents recommendations how to proceed if remote computer is not responding within given period of time.</returns>
        public static readonly ResourceText TargetComputerNotRespondingSuggestionMessage = resourceMan.GetResourceText(SourceName, "TargetComputerNotRespondingSuggestionMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about trust relationship failure caused by heterogeneous domains involved: Kerberos protocol instead of NTLM.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about trust relationship failure caused by heterogeneous domains involved: Kerberos protocol instead of NTLM.</returns>
        public static readonly ResourceText TrustedRelationshipFailureMessage = resourceMan.GetResourceText(SourceName, "TrustedRelationshipFailureMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message text meaning that another version of agent is already installed on target computer either wasn't completely uninstalled.
        /// </summary>
        /// <returns>A ResourceText entity that represents message text meaning that another version of agent is already installed on target computer either wasn't completely uninstalled.</returns>
        public static readonly ResourceText AgentIsAlreadyInstalledAndServerDiffersMessage = resourceMan.GetResourceText(SourceName, "AgentIsAlreadyInstalledAndServerDiffersMessage");

        /// <summary>
        /// Gets a ResourceText entity that represents recommendations how to proceed if agent of another version is already installed on target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents recommendations how to proceed if agent of another version is already installed on target computer.</returns>
        public static readonly ResourceText AgentIsAlreadyInstalledAndServerDiffersSuggestionMessage = resourceMan.GetResourceText(SourceName, "AgentIsAlreadyInstalledAndServerDiffersSuggestionMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about agent being already installed on target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about agent being already installed on target computer.</returns>
        public static readonly ResourceText AgentIsAlreadyInstalledMessage = resourceMan.GetResourceText(SourceName, "AgentIsAlreadyInstalledMessage");

        /// <summary>
        /// Gets a ResourceText entity that represents message about agent is not installed.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about agent is not installed.</returns>
        public static readonly ResourceText AgentIsNotInstalledMessage = resourceMan.GetResourceText(SourceName, "AgentIsNotInstalledMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about installation aborted because of fatal error.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about installation aborted because of fatal error.</returns>
        public static readonly ResourceText FatalInstallationErrorMessage = resourceMan.GetResourceText(SourceName, "FatalInstallationErrorMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about failure to connect to target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about failure to connect to target computer.</returns>
        public static readonly ResourceText HostNotAccessibleMessage = resourceMan.GetResourceText(SourceName, "HostNotAccessibleMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents recommendations how to proceed after fail to connect to target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents recommendations how to proceed after fail to connect to target computer.</returns>
        public static readonly ResourceText HostNotAccessibleSuggestionMessage = resourceMan.GetResourceText(SourceName, "HostNotAccessibleSuggestionMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about failure to start remote service.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about failure to start remote service.</returns>
        public static readonly ResourceText CannotStartRemoteServiceMessage = resourceMan.GetResourceText(SourceName, "CannotStartRemoteServiceMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents recommendations how to proceed after failing to setup remote service.
        /// </summary>
        /// <returns>A ResourceText entity that represents recommendations how to proceed after failing to setup remote service.</returns>
        public static readonly ResourceText CannotSetupDescentServiceSuggestionMessage = resourceMan.GetResourceText(SourceName, "CannotSetupDescentServiceSuggestionMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about failure to setup remote service.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about failure to setup remote service.</returns>
        public static readonly ResourceText CannotSetupDescentServiceMessage = resourceMan.GetResourceText(SourceName, "CannotSetupDescentServiceMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about failure to uninstall remote service.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about failure to uninstall remote service.</returns>
        public static readonly ResourceText CannotRemoveRemoteServiceMessage = resourceMan.GetResourceText(SourceName, "CannotRemoveRemoteServiceMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about failure to copy necessary files on target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about failure to copy necessary files on target computer.</returns>
        public static readonly ResourceText CannotCopyFileMessage = resourceMan.GetResourceText(SourceName, "CannotCopyFileMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents recommendations how to proceed after failing to copy necessary files on target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents recommendations how to proceed after failing to copy necessary files on target computer.</returns>
        public static readonly ResourceText CannotCopyFileSuggestionMessage = resourceMan.GetResourceText(SourceName, "CannotCopyFileSuggestionMessage");

        /// <summary>
        /// Gets a ResourceText entity that represents recommendations how to proceed when another instance of installation of remote service is already in progress.
        /// </summary>
        /// <returns>A ResourceText entity that represents recommendations how to proceed when another instance of installation of remote service is already in progress.</returns>
        public static readonly ResourceText AnotherInstallationInProgressSuggestionMessage = resourceMan.GetResourceText(SourceName, "AnotherInstallationInProgressSuggestionMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about another instance of installation of remote service is already in progress.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about another instance of installation of remote service is already in progress.</returns>
        public static readonly ResourceText AnotherInstallationInProgressMessage = resourceMan.GetResourceText(SourceName, "AnotherInstallationInProgressMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about timeout in descent agent installation process.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about timeout in descent agent installation process.</returns>
        public static readonly ResourceText AgentDescentTimeoutMessage = resourceMan.GetResourceText(SourceName, "AgentDescentTimeoutMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents recommendations how to proceed if agent installation process timed out.
        /// </summary>
        /// <returns>A ResourceText entity that represents recommendations how to proceed if agent installation process timed out.</returns>
        public static readonly ResourceText AgentDescentTimeoutSuggestionMessage = resourceMan.GetResourceText(SourceName, "AgentDescentTimeoutSuggestionMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about inability to find installation package compatible with target computer  (for the same reason agent installation process has terminated).
        /// </summary>
        /// <returns>A ResourceText entity that represents message about inability to find installation package compatible with target computer  (for the same reason agent installation process has terminated).</returns>
        public static readonly ResourceText NoCompatibleMsiFoundMessage = resourceMan.GetResourceText(SourceName, "NoCompatibleMsiFoundMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about license being already installed on target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about license being already installed on target computer.</returns>
        public static readonly ResourceText ProductAlreadyInstalledMessage = resourceMan.GetResourceText(SourceName, "ProductAlreadyInstalledMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about meet 32 bit agent configurable over 64 bit OS.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about meet 32 bit agent configurable over 64 bit OS.</returns>
        public static readonly ResourceText UnsupportedErrorMessage = resourceMan.GetResourceText(SourceName, "UnsupportedErrorMessage");

        /// <summary>
        /// Gets a ResourceText entity that represents message about responce for invalid request.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about responce for invalid request.</returns>
        public static readonly ResourceText InvalidResponseMessage = resourceMan.GetResourceText(SourceName, "InvalidResponseMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about performing descent process based on information from Descent Status element (format containing suggestion).
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about performing descent process  based on information from Descent Status element (format containing suggestion).</returns>
        public static readonly ResourceText DescentStatusDescriptionWithSuggestionFormat = resourceMan.GetResourceText(SourceName, "DescentStatusDescriptionWithSuggestionFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about service error code.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about service error code.</returns>
        public static readonly ResourceText ErrorCodeMessageFormat = resourceMan.GetResourceText(SourceName, "ErrorCodeMessageFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about failure to install agent on target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about failure to install agent on target computer.</returns>
        public static readonly ResourceText DescentInstallAgentFailedFormat = resourceMan.GetResourceText(SourceName, "DescentInstallAgentFailedFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about failure to uninstall agent from target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about failure to uninstall agent from target computer.</returns>
        public static readonly ResourceText DescentUninstallAgentFailedFormat = resourceMan.GetResourceText(SourceName, "DescentUninstallAgentFailedFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents tiny message about failure occured when installing agent on target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents tiny message about failure occured when installing agent on target computer.</returns>
        public static readonly ResourceText DescentInstallAgentFailedTinyFormat = resourceMan.GetResourceText(SourceName, "DescentInstallAgentFailedTinyFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents tiny message about failure occured when uninstalling agent from target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents tiny message about failure occured when uninstalling agent from target computer.</returns>
        public static readonly ResourceText DescentUninstallAgentFailedTinyFormat = resourceMan.GetResourceText(SourceName, "DescentUninstallAgentFailedTinyFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about experiencing problems when retrieving agent info from remote computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about experiencing problems when retrieving agent info from remote computer.</returns>
        public static readonly ResourceText DescentQueryAgentInfoFailedFormat = resourceMan.GetResourceText(SourceName, "DescentQueryAgentInfoFailedFormat");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about timeout which is occured during descent to target computer (descent operation timed out).
        /// </summary>
        /// <returns>A ResourceText entity that represents message about timeout which is occured during descent to target computer (descent operation timed out).</returns>
        public static readonly ResourceText DescentTimeoutSystemMessage = resourceMan.GetResourceText(SourceName, "DescentTimeoutSystemMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about timeout of descent operation caused by the fact that client application has not confirmed the reception in the time that was reserved for this.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about timeout of descent operation caused by the fact that client application has not confirmed the reception in the time that was reserved for this.</returns>
        public static readonly ResourceText PackageDescentTimeoutMessage = resourceMan.GetResourceText(SourceName, "PackageDescentTimeoutMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about target computer not  having been registered under access to server.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about target computer not  having been registered under access to server.</returns>
        public static readonly ResourceText TargetComputerNotManagedMessage = resourceMan.GetResourceText(SourceName, "TargetComputerNotManagedMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about "successful" completion of descent operation with reboot required.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about "successful" completion of descent operation with reboot required.</returns>
        public static readonly ResourceText DescentPackageCompletedRebootRequired = resourceMan.GetResourceText(SourceName, "DescentPackageCompletedRebootRequired");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about "successful" completion of descent operation with reboot in progress.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about "successful" completion of descent operation with reboot in progress.</returns>
        public static readonly ResourceText DescentPackageCompletedRebootingInProgress = resourceMan.GetResourceText(SourceName, "DescentPackageCompletedRebootingInProgress");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about "successful" completion of descent operation.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about "successful" completion of descent operation.</returns>
        public static readonly ResourceText DescentPackageCompleted = resourceMan.GetResourceText(SourceName, "DescentPackageCompleted");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about connecting to target computer.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about connecting to target computer.</returns>
        public static readonly ResourceText DescentProgressAgentInstallConnectingToTarget = resourceMan.GetResourceText(SourceName, "DescentProgressAgentInstallConnectingToTarget");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about copying  archived helper service.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about copying  archived helper service.</returns>
        public static readonly ResourceText DescentProgressAgentInstallCopyingHelperServicePackage = resourceMan.GetResourceText(SourceName, "DescentProgressAgentInstallCopyingHelperServicePackage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about preparation of helper service installation.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about preparation of helper service installation.</returns>
        public static readonly ResourceText DescentProgressAgentInstallConfiguringHelperService = resourceMan.GetResourceText(SourceName, "DescentProgressAgentInstallConfiguringHelperService");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about start of installation of helper service.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about start of installation of helper service.</returns>
        public static readonly ResourceText DescentProgressAgentInstallStartingHelperService = resourceMan.GetResourceText(SourceName, "DescentProgressAgentInstallStartingHelperService");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about searching of installed products.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about searching of installed products.</returns>
        public static readonly ResourceText DescentProgressAgentInstallSearchingExistingInstallations = resourceMan.GetResourceText(SourceName, "DescentProgressAgentInstallSearchingExistingInstallations");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about copying installation package.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about copying installation package.</returns>
        public static readonly ResourceText DescentProgressAgentInstallCopyingAgentPackage = resourceMan.GetResourceText(SourceName, "DescentProgressAgentInstallCopyingAgentPackage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about installation of agent packet.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about installation of agent packet.</returns>
        public static readonly ResourceText DescentProgressAgentInstallInstallingAgentPackage = resourceMan.GetResourceText(SourceName, "DescentProgressAgentInstallInstallingAgentPackage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about finishing of installation of agent.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about finishing of installation of agent.</returns>
        public static readonly ResourceText DescentProgressAgentInstallFinalizingAgentInstallation = resourceMan.GetResourceText(SourceName, "DescentProgressAgentInstallFinalizingAgentInstallation");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about company antivirus is not supported.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about company antivirus is not supported.</returns>
        public static readonly ResourceText DescentUninstallIncompatibleUnsupportedMessage = resourceMan.GetResourceText(SourceName, "DescentUninstallIncompatibleUnsupportedMessage");

        /// <summary>
        /// Gets a ResourceText entity that represents message about a method of solving a problem when antiviral products installed on computer are not supported.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about a method of solving a problem when antiviral products installed on computer are not supported.</returns>
        public static readonly ResourceText DescentUninstallIncompatibleUnsupportedSuggestionMessage = resourceMan.GetResourceText(SourceName, "DescentUninstallIncompatibleUnsupportedSuggestionMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about some anitivirus is not supported.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about some anitivirus is not supported.</returns>
        public static readonly ResourceText DescentUninstallIncompatiblePartiallyUnsupportedMessage = resourceMan.GetResourceText(SourceName, "DescentUninstallIncompatiblePartiallyUnsupportedMessage");

        /// <summary>
        /// Gets a ResourceText entity that represents message about a method of solving a problem when antiviral products installed on computer are partly supported.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about a method of solving a problem when antiviral products installed on computer are partly supported.</returns>
        public static readonly ResourceText DescentUninstallIncompatiblePartiallyUnsupportedSuggestionMessage = resourceMan.GetResourceText(SourceName, "DescentUninstallIncompatiblePartiallyUnsupportedSuggestionMessage");

        /// <summary>
        /// Gets a ResourceText entity that represents message about discovery of CIS of outdated version.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about discovery of CIS of outdated version.</returns>
        public static readonly ResourceText DescentOutdatedCisUninstallDiscoveryMessage = resourceMan.GetResourceText(SourceName, "DescentOutdatedCisUninstallDiscoveryMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about removing of CIS of outdated version.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about removing of CIS of outdated version.</returns>
        public static readonly ResourceText DescentOutdatedCisUninstallRemovingMessage = resourceMan.GetResourceText(SourceName, "DescentOutdatedCisUninstallRemovingMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about waiting for connection from agent.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about waiting for connection from agent.</returns>
        public static readonly ResourceText DescentAgentWaitingConnectionMessage = resourceMan.GetResourceText(SourceName, "DescentAgentWaitingConnectionMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about discovery of outdated products belonging  to antiviral versions of company  "Agnitum" and "Microsoft" to be removed in the period of performing descent process of removing  computer agent.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about discovery of outdated products belonging  to antiviral versions of company  "Agnitum" and "Microsoft" to be removed in the period of performing descent process of removing  computer agent.</returns>
        public static readonly ResourceText DescentUninstallIncompatibleDiscoveryMessage = resourceMan.GetResourceText(SourceName, "DescentUninstallIncompatibleDiscoveryMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about installed outdated program that will be uninstalled after adoption of the decision to uninstall computer agent.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about installed outdated program that will be uninstalled after adoption of the decision to uninstall computer agent.</returns>
        public static readonly ResourceText DescentUninstallOutdatedPackageMessage = resourceMan.GetResourceText(SourceName, "DescentUninstallOutdatedPackageMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about installing of agent package.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about installing of agent package.</returns>
        public static readonly ResourceText DescentInstallPackageMessage = resourceMan.GetResourceText(SourceName, "DescentInstallPackageMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message describing internet state.
        /// </summary>
        /// <returns>A ResourceText entity that represents message describing internet state.</returns>
        public static readonly ResourceText InternetAccessDescriptionFormatMessage = resourceMan.GetResourceText(SourceName, "InternetAccessDescriptionFormatMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about required reboot after checking.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about required reboot after checking.</returns>
        public static readonly ResourceText CisRequiresRebootingAfterScanMessage = resourceMan.GetResourceText(SourceName, "CisRequiresRebootingAfterScanMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents message about abrupt termination of scanning process.
        /// </summary>
        /// <returns>A ResourceText entity that represents message about abrupt termination of scanning process.</returns>
        public static readonly ResourceText ScanTerminatedUnexpectedlyMessage = resourceMan.GetResourceText(SourceName, "ScanTerminatedUnexpectedlyMessage");
        
        /// <summary>
        /// Gets a ResourceText entity that represents format of message about performing descent process based on information from Descent Status element (format without suggestion).
        /// </summary>
        /// <returns>A ResourceText entity that represents format of message about performing descent process  based on information from Descent Status element (format without suggestion).</returns>
        public static readonly ResourceText DescentFormatDescriptionWithoutSuggestion = resourceMan.GetResourceText(SourceName, "DescentFormatDescriptionWithoutSuggestion");
        
        /// <summary>
        /// Gets custom message for the system error code '0x800706BA' which is 'RPC server is too busy to complete this operation'.
        /// </summary>
        public static readonly ResourceText RPCServerIsTooBusyToCompleteThisOperation = resourceMan.GetResourceText(SourceName, "RPCServerIsTooBusy");
        
        /// <summary>
        /// Gets custom message for the system error code '0x800706BE' which is 'Insufficient system resources exist to complete the requested service.'.
        /// </summary>
        public static readonly ResourceText InsufficientSystemResourcesExistToCompleteRequestedService = resourceMan.GetResourceText(SourceName, "InsufficientSystemResources");
    }
}
