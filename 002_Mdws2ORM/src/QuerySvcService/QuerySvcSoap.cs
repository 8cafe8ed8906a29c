namespace Mdws2ORM.QuerySvcService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://mdws.medora.domain/QuerySvc", ConfigurationName="QuerySvcService.QuerySvcSoap")]
    public interface QuerySvcSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/getVHA", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RegionArray getVHA();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/connect", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DataSourceArray connect(string sitelist);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/login", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UserTO login(string username, string pwd, string context);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/disconnect", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TaggedTextArray disconnect();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/match", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TaggedPatientArrays match(string target);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/select", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PatientTO select(string DFN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/getVariableValue", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TextTO getVariableValue(string arg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/ddrLister", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TextArray ddrLister(string file, string iens, string fields, string flags, string maxrex, string from, string part, string xref, string screen, string identifier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/cprsUserLookup", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UserArray cprsUserLookup(string target);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/userLookup", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UserTO userLookup(string duz);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/visitSite", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UserTO visitSite(string pwd, string sitecode, string userSitecode, string userName, string DUZ, string SSN, string context);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/ddrGetsEntry", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TextArray ddrGetsEntry(string file, string iens, string flds, string flags);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/siteHasPatch", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TaggedText siteHasPatch(string patchId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/sitesHavePatch", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TaggedTextArray sitesHavePatch(string sitelist, string patchId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/runRpc", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TaggedTextArray runRpc(string rpcName, string[] paramValues, int[] paramTypes, bool[] paramEncrypted);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/getSites", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TaggedTextArray getSites();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/getVersion", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string getVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/addDataSource", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SiteTO addDataSource(string id, string name, string datasource, string port, string modality, string protocol, string region);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/getFacadeVersion", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TextTO getFacadeVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/setVha", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SiteArray setVha(string sitesFileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://mdws.medora.domain/QuerySvc/getRpcs", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mdws2ORM.QuerySvcService.AbstractTO))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TextArray getRpcs();
    }
}
