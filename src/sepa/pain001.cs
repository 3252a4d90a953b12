/*
 * XmlSerializer classes for a pain.001.001.03 credit-transfer message. Document holds one
 * initiation with a group header and payment blocks, and each block holds debtor data and its
 * transactions. Field names become element names, and field order sets element order. Arrays
 * marked XmlElement repeat the element with no wrapper.
 */
using System;
using System.Xml.Serialization;

// ISO 20022 pain.001.001.03 (SEPA kreditni transferi) - samo elementi koje puni RendaLix, redom iz sheme
namespace sepa
{
    /// <summary>
    /// Every element is written in this namespace.
    /// </summary>
    [XmlRoot(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", IsNullable = false)]
    public class Document { public CustomerCreditTransferInitiationV03 CstmrCdtTrfInitn; }
    public class CustomerCreditTransferInitiationV03 { public GroupHeader32 GrpHdr; [XmlElement("PmtInf")] public PaymentInstructionInformation3[] PmtInf; }
    /// <summary>
    /// Nothing here ties NbOfTxs or CtrlSum to the arrays. Whoever fills them must keep the count
    /// and the amount sum consistent.
    /// </summary>
    public class GroupHeader32 { public string MsgId; public DateTime CreDtTm; public string NbOfTxs; public decimal CtrlSum; public PartyIdentification32_1 InitgPty; }
    public class PartyIdentification32_1 { public string Nm; }
    public class PartyIdentification32_2 { public string Nm; public PostalAddress6 PstlAdr; }
    public class PostalAddress6 { public string Ctry; [XmlElement("AdrLine")] public string[] AdrLine; }
    public class PaymentInstructionInformation3
    {
        /// <summary>
        /// XmlSerializer writes BtchBookg only when BtchBookgSpecified is true. PmtMtd is written
        /// by enum name, for example TRF.
        /// </summary>
        public string PmtInfId; public PaymentMethod3Code PmtMtd; public bool BtchBookg; [XmlIgnore] public bool BtchBookgSpecified; public string NbOfTxs; public decimal CtrlSum;
        /// <summary>
        /// DataType "date" writes ReqdExctnDt as yyyy-MM-dd with no time part. CreDtTm keeps its
        /// time.
        /// </summary>
        public PaymentTypeInformation19_1 PmtTpInf; [XmlElement(DataType = "date")] public DateTime ReqdExctnDt; public PartyIdentification32_2 Dbtr; public CashAccount16_HR DbtrAcct;
        public BranchAndFinancialInstitutionIdentification4_1 DbtrAgt; [XmlElement("CdtTrfTxInf")] public CreditTransferTransactionInformation10[] CdtTrfTxInf;
    }
    public enum PaymentMethod3Code { CHK, TRF, TRA }
    public class CashAccount16_HR { public AccountIdentification4Choice_HR Id; }
    public class AccountIdentification4Choice_HR { public string IBAN; }
    public class BranchAndFinancialInstitutionIdentification4_1 { public FinancialInstitutionIdentification7_1 FinInstnId; }
    /// <summary>
    /// Item is written as a BIC element.
    /// </summary>
    public class FinancialInstitutionIdentification7_1 { [XmlElement("BIC")] public string Item; }
    public class PaymentTypeInformation19_1 { public CategoryPurpose1Choice CtgyPurp; }
    public class PaymentTypeInformation19_2 { public CategoryPurpose1Choice CtgyPurp; }
    public class CategoryPurpose1Choice { public string Cd; }
    public class CreditTransferTransactionInformation10
    {
        public PaymentIdentification1 PmtId; public PaymentTypeInformation19_2 PmtTpInf; public AmountType3Choice Amt; public PartyIdentification32_2 Cdtr;
        public CashAccount16_2 CdtrAcct; public Purpose2Choice Purp; public RemittanceInformation5 RmtInf;
    }
    public class PaymentIdentification1 { public string InstrId; public string EndToEndId; }
    public class AmountType3Choice { public ActiveOrHistoricCurrencyAndAmount InstdAmt; }
    /// <summary>
    /// This serializes as an InstdAmt element with a Ccy attribute and the amount as its text. The
    /// decimal is written with a '.' separator whatever the current culture is.
    /// </summary>
    public class ActiveOrHistoricCurrencyAndAmount { [XmlAttribute] public string Ccy; [XmlText] public decimal Value; }
    public class CashAccount16_2 { public AccountIdentification4Choice_2 Id; }
    public class AccountIdentification4Choice_2 { [XmlElement("IBAN")] public string Item; }
    public class Purpose2Choice { public string Cd; }
    public class StructuredRemittanceInformation7 { public CreditorReferenceInformation2 CdtrRefInf; public string AddtlRmtInf; }
    public class CreditorReferenceInformation2 { public CreditorReferenceType2 Tp; public string Ref; }
    public class CreditorReferenceType2 { public CreditorReferenceType1Choice CdOrPrtry; }
    /// <summary>
    /// Cd is written by enum name, for example SCOR.
    /// </summary>
    public class CreditorReferenceType1Choice { public DocumentType3Code Cd; }
    public enum DocumentType3Code { RADM, RPIN, FXDR, DISP, PUOR, SCOR }
    /// <summary>
    /// Item is written as a Strd element.
    /// </summary>
    public class RemittanceInformation5 { [XmlElement("Strd")] public StructuredRemittanceInformation7 Item; }
}
