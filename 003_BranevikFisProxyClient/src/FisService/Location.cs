namespace Branevik.FisProxyClient.FisService {
    
    /// <summary>
    /// One address candidate of a lookup.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fidelity.branevik.com/")]
    public class Location {
        
        private string addressField;
        
        private string unitTypeField;
        
        private string unitNumberField;
        
        private string cityField;
        
        private string stateField;
        
        private string zipField;
        
        private string zip4Field;
        
        private string fIPSField;
        
        private string aPNField;
        
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        public string UnitType {
            get {
                return this.unitTypeField;
            }
            set {
                this.unitTypeField = value;
            }
        }
        
        public string UnitNumber {
            get {
                return this.unitNumberField;
            }
            set {
                this.unitNumberField = value;
            }
        }
        
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string Zip {
            get {
                return this.zipField;
            }
            set {
                this.zipField = value;
            }
        }
        
        public string Zip4 {
            get {
                return this.zip4Field;
            }
            set {
                this.zip4Field = value;
            }
        }
        
        public string FIPS {
            get {
                return this.fIPSField;
            }
            set {
                this.fIPSField = value;
            }
        }
        
        public string APN {
            get {
                return this.aPNField;
            }
            set {
                this.aPNField = value;
            }
        }
    }
}
