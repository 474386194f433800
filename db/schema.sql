-- Systematic Order Book: tables and master data (PostgreSQL 15, database mfdb, role mf).
drop table if exists mf_sys_installments, mf_sys_orders, mf_screen_columns, mf_culture_names, mf_messages,
    mf_user_acl, mf_user_master, mf_scheme_master, mf_amc_master, mf_color_code, mf_order_status_master, mf_exchange_master cascade;

create table mf_exchange_master (nExchangeCode int primary key, sExchangeName varchar(30) not null);
insert into mf_exchange_master values (1, 'RTA'), (2, 'NSE'), (3, 'BSE');

-- order type P = pending orders, R = registered orders
create table mf_order_status_master (sOrderType char(1), sErrorCode varchar(5), sErrorDescription varchar(50) not null,
    nDisplayOrder int not null, primary key (sOrderType, sErrorCode));
insert into mf_order_status_master values ('P', '1', 'Pending', 1), ('P', '2', 'Sent to exchange', 2),
    ('P', '10', 'Accepted by exchange', 3), ('P', '8', 'Cancelled', 4),
    ('R', '7', 'Registered', 1), ('R', '6', 'Stopped', 2), ('R', '8', 'Cancelled', 3);

-- SEBI colour codes of schemes
create table mf_color_code (nColorCodeId int primary key, sColorDescription varchar(30) not null,
    sColorDisplay varchar(60) not null, sColorHexCode varchar(7) not null);
insert into mf_color_code values (1, 'Blue', 'Blue - principal at low risk', '#6FA8DC'),
    (2, 'Yellow', 'Yellow - principal at medium risk', '#FFD966'), (3, 'Brown', 'Brown - principal at high risk', '#C27C4E');

create table mf_amc_master (sAMCCode varchar(10) primary key, sAMCName varchar(100) not null);
insert into mf_amc_master values ('HDFC', 'HDFC Mutual Fund'), ('ICICI', 'ICICI Prudential Mutual Fund'),
    ('SBI', 'SBI Mutual Fund'), ('AXIS', 'Axis Mutual Fund');

create table mf_scheme_master (nSchemeCode int, nExchangeCode int references mf_exchange_master,
    sSchemeName varchar(150) not null, sAMCCode varchar(10) not null references mf_amc_master,
    sRTACode varchar(20) not null, nColorCodeId int references mf_color_code, primary key (nSchemeCode, nExchangeCode));
insert into mf_scheme_master values
    (101, 1, 'HDFC Top 100 Fund - Growth', 'HDFC', 'H02', 3), (102, 1, 'HDFC Liquid Fund - Growth', 'HDFC', 'H11', 1),
    (103, 1, 'HDFC Balanced Advantage Fund - Growth', 'HDFC', 'H14', 2), (104, 1, 'SBI Bluechip Fund - Growth', 'SBI', 'S03', 3),
    (201, 3, 'ICICI Prudential Bluechip Fund - Growth', 'ICICI', 'I8042', 3), (202, 3, 'HDFC Top 100 Fund - Growth', 'HDFC', 'H02', 3),
    (301, 2, 'Axis Short Term Fund - Growth', 'AXIS', 'A128', 2), (302, 2, 'SBI Bluechip Fund - Growth', 'SBI', 'S03', 3);

-- signed-in users: clients, and admins who see every client (the sign-in stand-in loads its users into it)
create table mf_user_master (sUserId varchar(20) primary key, sGroupId varchar(20) not null, sUserUniqueId varchar(20) not null,
    sXPlazaGroupId varchar(20) not null, sMFExchangeId varchar(20) not null, bIsAdmin boolean not null default false,
    bIsInactive boolean not null default false, nClientStatus int not null default 1);
-- nSubScreenId: FT.Constant.ACLSubScreens
create table mf_user_acl (sUserId varchar(20) references mf_user_master, nSubScreenId int, primary key (sUserId, nSubScreenId));

create table mf_messages (sMsgCode varchar(10) primary key, sMsgValue varchar(300) not null);
insert into mf_messages values ('WA287', 'Client Id does not belong to the selected group.');

-- screen names in other cultures than the default one
create table mf_culture_names (sCulture varchar(10), sName varchar(100), sText varchar(100) not null, primary key (sCulture, sName));
insert into mf_culture_names values ('hi-IN', 'Scheme Name', 'योजना का नाम');

-- columns of the systematic order book in grid order; bVisible = false keeps a column hidden
create table mf_screen_columns (nColId int primary key, nDisplayOrder int not null, sDisplayName varchar(50) not null,
    sDataCSSClass varchar(20) not null, sHeaderCSSClass varchar(20) not null, sFooterCSSClass varchar(20) not null,
    nWidth int not null, sToolTipText varchar(100) not null, bVisible boolean not null);
insert into mf_screen_columns values
    (420, 1, 'Select', 'txtCt', 'txtCt', 'txtCt', 40, 'Select orders', true),
    (401, 2, 'Trxn No', 'txtLf', 'txtCt', 'txtCt', 70, 'Transaction number', true),
    (402, 3, 'Client Id', 'txtLf', 'txtCt', 'txtCt', 90, 'Client id', true),
    (403, 4, 'Group Id', 'txtLf', 'txtCt', 'txtCt', 60, 'Group id', true),
    (404, 5, 'Exchange', 'txtCt', 'txtCt', 'txtCt', 50, 'Exchange code', false),
    (405, 6, 'RTA Code', 'txtLf', 'txtCt', 'txtCt', 60, 'Scheme code at the RTA', true),
    (406, 7, 'AMC', 'txtLf', 'txtCt', 'txtCt', 90, 'Asset management company', true),
    (428, 8, 'AMC Code', 'txtLf', 'txtCt', 'txtCt', 50, 'AMC code', false),
    (407, 9, 'Scheme Name', 'txtLf', 'txtCt', 'txtCt', 220, 'Scheme name', true),
    (414, 10, 'Scheme Code', 'txtLf', 'txtCt', 'txtCt', 60, 'Scheme code', true),
    (408, 11, 'Mode', 'txtCt', 'txtCt', 'txtCt', 60, 'Transaction mode', true),
    (409, 12, 'Trxn Type', 'txtCt', 'txtCt', 'txtCt', 50, 'Transaction type', true),
    (410, 13, 'Frequency', 'txtCt', 'txtCt', 'txtCt', 70, 'Installment frequency', true),
    (411, 14, 'Inst. Amount', 'txtRt', 'txtCt', 'txtCt', 80, 'Installment amount', true),
    (412, 15, 'Rem. Dues', 'txtRt', 'txtCt', 'txtCt', 50, 'Remaining installments', true),
    (413, 16, 'Option', 'txtCt', 'txtCt', 'txtCt', 80, 'Dividend option', true),
    (415, 17, 'Channel', 'txtCt', 'txtCt', 'txtCt', 50, 'Channel', true),
    (416, 18, 'Depository', 'txtCt', 'txtCt', 'txtCt', 60, 'Depository', true),
    (417, 19, 'Status Code', 'txtCt', 'txtCt', 'txtCt', 40, 'Status code', false),
    (418, 20, 'Colour Code', 'txtCt', 'txtCt', 'txtCt', 60, 'SEBI colour code', true),
    (419, 21, 'Active', 'txtCt', 'txtCt', 'txtCt', 40, 'Client account active', true),
    (422, 22, 'Start Date', 'txtCt', 'txtCt', 'txtCt', 80, 'Start date', true),
    (423, 23, 'Next Inst. Date', 'txtCt', 'txtCt', 'txtCt', 80, 'Next installment date', true),
    (425, 24, 'Status', 'txtLf', 'txtCt', 'txtCt', 110, 'Order status', true),
    (424, 25, 'In Progress', 'txtCt', 'txtCt', 'txtCt', 30, 'Action in progress', false),
    (421, 26, 'Action', 'txtCt', 'txtCt', 'txtCt', 60, 'Order actions', true);

-- systematic orders: SIP, SWP, and STP stored as TO (source scheme) with its TI leg (nInSchemeCode)
create table mf_sys_orders (nTransactionNo int primary key, sUserId varchar(20) not null references mf_user_master,
    nExchangeCode int not null references mf_exchange_master, nSchemeCode int not null, nInSchemeCode int,
    sTransactionType varchar(3) not null, sTransactionMode char(1) not null, sFrequency char(1) not null,
    nInstallmentAmount numeric(18,2) not null, nTotalDues int not null, nRemainingDues int not null,
    nFailedAttempts int not null default 0, sOption char(1) not null default 'G', sInOption char(1),
    sChannel char(1) not null default 'W', sDigitalType varchar(10), sOrderType char(1) not null, nStatus int not null,
    dtRegistrationDate date not null, dtStartDate date not null, dtNextTransactionDate date,
    sActionInProgress char(1), sClientAccountNo varchar(20), sExchangeOrderNo varchar(20),
    foreign key (nSchemeCode, nExchangeCode) references mf_scheme_master);

-- installments of an order (an STP has a TO and a TI row for each); a skipped installment is recorded with status Skipped
create table mf_sys_installments (nTransactionNo int references mf_sys_orders, nInstallmentNo int, sTransactionType varchar(3),
    nSchemeCode int not null, dtTransactionDate date not null, sStatus varchar(30) not null, dtValueDate date,
    nConfUnits numeric(18,4) not null default 0, nConfPrice numeric(18,4) not null default 0,
    nConfAmount numeric(18,2) not null default 0, primary key (nTransactionNo, nInstallmentNo, sTransactionType));
