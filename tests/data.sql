-- Sample systematic orders of the stand-in's clients (dates relative to today).
insert into mf_sys_orders (nTransactionNo, sUserId, nExchangeCode, nSchemeCode, nInSchemeCode, sTransactionType, sTransactionMode,
    sFrequency, nInstallmentAmount, nTotalDues, nRemainingDues, sOption, sInOption, sChannel, sDigitalType, sOrderType, nStatus,
    dtRegistrationDate, dtStartDate, dtNextTransactionDate, sActionInProgress, sClientAccountNo, sExchangeOrderNo) values
    (1001, 'CLIENT1', 1, 101, null, 'SIP', 'P', 'M', 5000, 12, 12, 'G', null, 'W', null, 'P', 1, current_date - 5, current_date + 10, current_date + 10, null, 'F1001', null),
    (1002, 'CLIENT1', 3, 201, null, 'SIP', 'D', 'M', 2000, 12, 12, 'G', null, 'M', 'NSDL', 'P', 1, current_date - 4, current_date + 12, current_date + 12, null, 'F1002', 'B5001'),
    (1003, 'CLIENT1', 2, 301, null, 'SWP', 'E', 'Q', 10000, 8, 8, 'P', null, 'W', null, 'P', 2, current_date - 3, current_date + 20, current_date + 20, null, 'F1003', null),
    (1004, 'CLIENT1', 1, 102, 103, 'TO', 'P', 'M', 3000, 6, 6, 'G', 'R', 'W', null, 'P', 8, current_date - 40, current_date - 20, current_date - 20, null, 'F1004', null),
    (1011, 'CLIENT1', 3, 201, null, 'SIP', 'D', 'M', 2500, 12, 12, 'G', null, 'W', 'CDSL', 'P', 10, current_date - 2, current_date + 15, current_date + 15, null, 'F1011', null),
    (1005, 'CLIENT1', 1, 101, null, 'SIP', 'P', 'M', 5000, 12, 10, 'G', null, 'W', null, 'R', 7, current_date - 70, current_date - 60, current_date + 5, null, 'F1005', null),
    (1006, 'CLIENT1', 3, 202, null, 'SIP', 'D', 'M', 1500, 12, 11, 'G', null, 'W', 'NSDL', 'R', 7, current_date - 45, current_date - 30, current_date + 1, null, 'F1006', 'B5002'),
    (1007, 'CLIENT1', 1, 102, 103, 'TO', 'P', 'M', 2500, 6, 4, 'G', 'R', 'W', null, 'R', 7, current_date - 75, current_date - 60, current_date + 3, null, 'F1007', null),
    (1008, 'CLIENT1', 1, 104, null, 'SIP', 'P', 'M', 1000, 12, 9, 'G', null, 'B', null, 'R', 6, current_date - 120, current_date - 90, current_date + 2, null, 'F1008', null),
    (1009, 'CLIENT1', 1, 103, null, 'SIP', 'P', 'W', 500, 24, 12, 'G', null, 'W', null, 'R', 7, current_date - 100, current_date - 84, current_date + 1, null, 'F1009', null),
    (2001, 'CLIENT2', 1, 101, null, 'SIP', 'P', 'M', 1000, 12, 12, 'G', null, 'W', null, 'P', 1, current_date - 6, current_date + 9, current_date + 9, '1', 'F2001', null),
    (2002, 'CLIENT2', 1, 104, null, 'SIP', 'P', 'Q', 3000, 4, 3, 'G', null, 'W', null, 'R', 7, current_date - 100, current_date - 90, current_date + 1, null, 'F2002', null),
    (3001, 'CLIENT3', 1, 102, null, 'SIP', 'P', 'M', 2000, 12, 12, 'G', null, 'W', null, 'P', 1, current_date - 7, current_date + 8, current_date + 8, null, 'F3001', null),
    (3002, 'CLIENT3', 1, 103, null, 'SIP', 'P', 'M', 2000, 12, 11, 'G', null, 'W', null, 'R', 7, current_date - 50, current_date - 30, current_date + 1, null, 'F3002', null);
-- more pending RTA SIPs of CLIENT1, so that his book has more than one page
insert into mf_sys_orders (nTransactionNo, sUserId, nExchangeCode, nSchemeCode, sTransactionType, sTransactionMode, sFrequency,
    nInstallmentAmount, nTotalDues, nRemainingDues, sOrderType, nStatus, dtRegistrationDate, dtStartDate, dtNextTransactionDate)
    select 1100 + n, 'CLIENT1', 1, 104, 'SIP', 'P', 'M', 1000 + n, 12, 12, 'P', 1, current_date - 200, current_date + n, current_date + n
    from generate_series(1, 8) n;

insert into mf_sys_installments values
    (1005, 1, 'SIP', 101, current_date - 60, 'Allotted', current_date - 59, 4.5012, 1110.81, 5000),
    (1005, 2, 'SIP', 101, current_date - 30, 'Allotted', current_date - 29, 4.4031, 1135.56, 5000),
    (1006, 1, 'SIP', 202, current_date - 30, 'Allotted', current_date - 29, 1.3504, 1110.78, 1500),
    (1007, 1, 'TO', 102, current_date - 60, 'Redeemed', current_date - 59, 0.5102, 4900.00, 2500),
    (1007, 1, 'TI', 103, current_date - 60, 'Allotted', current_date - 58, 7.1021, 352.01, 2500),
    (1007, 2, 'TO', 102, current_date - 30, 'Redeemed', current_date - 29, 0.5063, 4937.80, 2500),
    (1007, 2, 'TI', 103, current_date - 30, 'Allotted', current_date - 28, 7.0115, 356.56, 2500),
    (1008, 1, 'SIP', 104, current_date - 90, 'Allotted', current_date - 89, 1.5321, 652.70, 1000),
    (1008, 2, 'SIP', 104, current_date - 60, 'Allotted', current_date - 59, 1.5102, 662.16, 1000),
    (1008, 3, 'SIP', 104, current_date - 30, 'Allotted', current_date - 29, 1.4988, 667.20, 1000);
-- twelve weekly installments of 1009, more than a page of the installments grid
insert into mf_sys_installments select 1009, n, 'SIP', 103, current_date - 91 + 7 * n, 'Allotted', current_date - 90 + 7 * n,
    1.4000 + n / 100.0, round(500 / (1.4000 + n / 100.0), 4), 500 from generate_series(1, 12) n;
