using System.Xml.Serialization;

namespace Mdws2ORM.QuerySvcService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mdws.example/QuerySvc")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TeamTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaggedPatientArrays))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SiteArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaggedPatientArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HospitalLocationTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhoneNumTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RegionArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractTaggedArrayTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaggedTextArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PatientTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaggedText))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SiteTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RegionTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractArrayTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextArray))]
    public abstract class AbstractTO : object, System.ComponentModel.INotifyPropertyChanged {
        
        private FaultTO faultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FaultTO fault {
            get {
                return this.faultField;
            }
            set {
                this.faultField = value;
                this.RaisePropertyChanged("fault");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mdws.example/QuerySvc")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractTaggedArrayTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaggedPatientArrays))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SiteArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaggedPatientArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RegionArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaggedTextArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserArray))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextArray))]
    public class AbstractArrayTO : AbstractTO {
        
        private int countField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
                this.RaisePropertyChanged("count");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mdws.example/QuerySvc")]
    public class RegionArray : AbstractArrayTO {
        
        private RegionTO[] regionsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public RegionTO[] regions {
            get {
                return this.regionsField;
            }
            set {
                this.regionsField = value;
                this.RaisePropertyChanged("regions");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mdws.example/QuerySvc")]
    public class SiteArray : AbstractArrayTO {
        
        private SiteTO[] sitesField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public SiteTO[] sites {
            get {
                return this.sitesField;
            }
            set {
                this.sitesField = value;
                this.RaisePropertyChanged("sites");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mdws.example/QuerySvc")]
    public class DataSourceArray : AbstractArrayTO {
        
        private DataSourceTO[] itemsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public DataSourceTO[] items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("items");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mdws.example/QuerySvc")]
    public class TaggedText : AbstractTO {
        
        private string tagField;
        
        private string textField;
        
        private string[] textArrayField;
        
        private TaggedText[] taggedResultsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
                this.RaisePropertyChanged("tag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
                this.RaisePropertyChanged("text");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        public string[] textArray {
            get {
                return this.textArrayField;
            }
            set {
                this.textArrayField = value;
                this.RaisePropertyChanged("textArray");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        public TaggedText[] taggedResults {
            get {
                return this.taggedResultsField;
            }
            set {
                this.taggedResultsField = value;
                this.RaisePropertyChanged("taggedResults");
            }
        }
    }
}
