-- Users of the sign-in stand-in (stubs/SignIn): sign in with ?SignInAs=<sUserId>.
insert into mf_user_master (sUserId, sGroupId, sUserUniqueId, sXPlazaGroupId, sMFExchangeId, bIsAdmin, bIsInactive) values
    ('ADMIN1', 'HO', 'U0001', 'XP1', '1,2,3', true, false),    -- admin with both ACL rights
    ('ADMIN2', 'HO', 'U0002', 'XP1', '1,2,3', true, false),    -- admin without ACL rights
    ('CLIENT1', 'G1', 'U1001', 'XP1', '1,2,3', false, false),  -- client with exchange access
    ('CLIENT2', 'G1', 'U1002', 'XP1', '1', false, false),      -- client without exchange access (RTA only)
    ('CLIENT3', 'G2', 'U1003', 'XP1', '1,2,3', false, true);   -- inactive client
insert into mf_user_acl values ('ADMIN1', 1), ('ADMIN1', 2);
