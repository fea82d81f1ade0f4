-- The tables of the finance module that the import page reads and writes, with just the columns its SQL names.
create table textvaltable(TextCode int, TextVal varchar(100), TextCriteria varchar(20), college_code int);
create table subjectchooser(roll_no varchar(30), semester int, batch_year int, adm_date datetime, mode varchar(10));
create table Registration(Roll_No varchar(30), App_No int, current_semester int, batch_year int, adm_date datetime, Mode varchar(10));
create table FM_HeaderMaster(HeaderPK int primary key, HeaderName varchar(100), CollegeCode int);
create table FM_LedgerMaster(LedgerPK int primary key, LedgerName varchar(100), HeaderFK int, GroupCode varchar(30));
create table acctinfo(accountnumber varchar(50), groupcode varchar(30), headercode int, college_code int);
create table checkmaster_new(bankpkdd int, college_code int);
create table Banktable(bank_pk int primary key, bankname varchar(100), bankcode varchar(30));
create table Master_Settings(settings varchar(50), value varchar(50), usercode int);
create table FT_FinTransDetails(PaymentMode varchar(10));
create table FM_FinYearMaster(FinYearPK int primary key, CollegeCode int, IsDefault int);
create table FT_FeeAllot(HeaderFK int, LedgerFK int, TransType int, AllotDate datetime, FeeAmount decimal(18, 2),
    FeeCategory varchar(30), DeductAmout decimal(18, 2), BalAmount decimal(18, 2), MemberType int, App_No int,
    IsCanceled int, Deduction int, ChequeNo varchar(30), ReceiptNo varchar(30), ModeOfPaymentNo varchar(30),
    Roll_No varchar(30), Mode varchar(10), MonthYear varchar(6), ExamCode varchar(30), BankFK varchar(30),
    College_Code int, catchangelog decimal(18, 2));
