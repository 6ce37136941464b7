-- Tables and stored procedures behind BrileVoEngine (MariaDB), one procedure per engine method.
-- Inside a procedure a parameter takes precedence over a column of the same name: columns in
-- expressions are qualified by their table's alias, and in "SET col = col" or
-- "ON DUPLICATE KEY UPDATE col = col" the right-hand side is the parameter.
-- A "set" procedure with an ID inserts when ID is 0 (or there is no such row) and updates otherwise.

CREATE TABLE companies (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(200) NOT NULL
);

CREATE TABLE customers (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CompanyID INT NULL,
    SubscriberNum VARCHAR(50) NOT NULL,
    Title VARCHAR(200) NOT NULL,
    Description TEXT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    EndService DATE NULL,
    Password VARCHAR(100) NULL,
    VerificationCode VARCHAR(50) NULL,
    IsReternFictive BOOLEAN NOT NULL DEFAULT 0,
    PortalFormID INT NULL,
    PortalKey CHAR(36) NULL
);

CREATE TABLE customer_docs (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CustomerID INT NOT NULL,
    IsPDF BOOLEAN NOT NULL,
    Title VARCHAR(200) NULL,
    FilePath VARCHAR(500) NULL,
    UserID INT NOT NULL,
    IsActive BOOLEAN NOT NULL
);

CREATE TABLE subscriber_nums (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    SubscriberNum VARCHAR(50) NOT NULL,
    CustomerID INT NOT NULL,
    CustomerNameTmp VARCHAR(200) NULL,
    BizCategoryID INT NOT NULL DEFAULT 0,
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    SubscriberNumDesc VARCHAR(500) NULL,
    IsNeutralization BOOLEAN NOT NULL DEFAULT 0,
    IsSpecifiedBoard BOOLEAN NOT NULL DEFAULT 0,
    ConnectCustomerID INT NOT NULL DEFAULT 0,
    IsNotUse BOOLEAN NOT NULL DEFAULT 0,
    IsBlock BOOLEAN NOT NULL DEFAULT 0,
    IsInProcess BOOLEAN NOT NULL DEFAULT 0,
    UserID INT NOT NULL DEFAULT 0,
    IsReternFictive BOOLEAN NOT NULL DEFAULT 0,
    IsNew BOOLEAN NOT NULL DEFAULT 1,
    HandledUserID INT NULL
);

CREATE TABLE call_scripts (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CallScriptPath VARCHAR(500) NULL
);

CREATE TABLE script_questions (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CallScriptID INT NOT NULL,
    QuestionTextID INT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE script_answers (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    QuestionID INT NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE logs (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MessDesc TEXT NOT NULL,
    LogTime DATETIME NOT NULL DEFAULT NOW()
);

CREATE TABLE calls (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CustomerID INT NOT NULL,
    UserID INT NOT NULL DEFAULT 0,
    CallTime DATETIME NOT NULL,
    CallDesc TEXT NULL,
    IsDone BOOLEAN NOT NULL DEFAULT 0,
    HandlingID INT NULL,
    HandlingDesc TEXT NULL,
    ContactID INT NULL
);

CREATE TABLE not_availability_reasons (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(200) NOT NULL
);

CREATE TABLE not_availability_time_intervals (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(200) NOT NULL
);

CREATE TABLE contacts (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CustomerID INT NOT NULL,
    Name VARCHAR(200) NOT NULL,
    IsAvailable BOOLEAN NOT NULL DEFAULT 1,
    ReasonID INT NULL,
    TimeIntervalID INT NULL
);

CREATE TABLE bina_topics (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CustomerID INT NOT NULL,
    TopicName VARCHAR(200) NOT NULL,
    IsActive BOOLEAN NOT NULL,
    ContactID INT NOT NULL
);

CREATE TABLE bina_articles (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CustomerID INT NOT NULL,
    Title VARCHAR(200) NOT NULL,
    ArticleText TEXT NULL,
    Tags VARCHAR(500) NULL,
    IsActive BOOLEAN NOT NULL,
    ContactID INT NOT NULL
);

CREATE TABLE bina_topics_articles (
    TopicID INT NOT NULL,
    ArticleID INT NOT NULL,
    PRIMARY KEY (TopicID, ArticleID)
);

CREATE TABLE bina_counts (
    ArticleID INT NOT NULL,
    TypeAction VARCHAR(50) NOT NULL,
    Counts INT NOT NULL,
    PRIMARY KEY (ArticleID, TypeAction)
);

CREATE TABLE users (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    FirstName VARCHAR(100) NULL,
    LastName VARCHAR(100) NULL,
    Username VARCHAR(100) NOT NULL,
    Password VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL,
    Pph FLOAT NOT NULL,
    Bonus FLOAT NOT NULL,
    MinMsgToBonus INT NOT NULL,
    CoefficientEmMsg INT NOT NULL,
    customers_only VARCHAR(1000) NULL,
    user_tz VARCHAR(100) NULL,
    SecurityLevel_1 BOOLEAN NOT NULL,
    SecurityLevel_2 BOOLEAN NOT NULL,
    SecurityLevel_3 BOOLEAN NOT NULL,
    SecurityLevel_4 BOOLEAN NOT NULL,
    SecurityLevel_5 BOOLEAN NOT NULL,
    StartDateWork DATETIME NULL,
    Experience INT NOT NULL,
    AgentID INT NOT NULL,
    TeamLeader BOOLEAN NOT NULL,
    ConnectToTeamLeader INT NOT NULL,
    permission_id INT NOT NULL,
    IsCRM BOOLEAN NOT NULL,
    MeckanoWorkerTag INT NOT NULL,
    CompanyID INT NULL,
    IsCustomerManager BOOLEAN NOT NULL,
    DeviceId VARCHAR(200) NULL
);

CREATE TABLE user_logins (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    UserName VARCHAR(100) NULL,
    UserIP VARCHAR(50) NULL,
    IsLogin BOOLEAN NOT NULL,
    ErrorMessage TEXT NULL,
    LoginTime DATETIME NOT NULL DEFAULT NOW()
);

CREATE TABLE backoffice_screens (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(200) NOT NULL
);

CREATE TABLE backoffice_changes (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    UserID INT NOT NULL,
    CustomerID INT NOT NULL,
    ScreenID INT NOT NULL,
    DescChange TEXT NULL,
    ChangeTime DATETIME NOT NULL DEFAULT NOW()
);

-- The CRM lookups, each row's TableName being one of Enums.NameTablesCRM's string values.
CREATE TABLE crm_tables (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    TableName VARCHAR(50) NOT NULL,
    Name VARCHAR(200) NOT NULL,
    TicketTypeID INT NOT NULL DEFAULT 0,
    IsActive BOOLEAN NOT NULL
);

CREATE TABLE crm_tickets (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CustomerID INT NOT NULL,
    TicketTypeID INT NOT NULL,
    TicketTitleID INT NOT NULL,
    TicketPriorityID INT NOT NULL,
    TicketStatusID INT NOT NULL,
    TicketDesc TEXT NULL,
    TicketChannelReceiveID INT NOT NULL,
    TicketDateReturn DATETIME NULL,
    TicketConservationActions TEXT NULL,
    TicketDateCancellation DATETIME NULL,
    TicketConservationTitleID INT NOT NULL,
    TicketContact VARCHAR(200) NULL,
    UserCreatedID INT NOT NULL,
    UserModifiedID INT NOT NULL,
    CreatedDate DATETIME NOT NULL DEFAULT NOW()
);

CREATE TABLE crm_bonus_parameters (
    CompanyID INT NOT NULL,
    Year INT NOT NULL,
    Month INT NOT NULL,
    FixedGroupTarget DECIMAL(12, 2) NOT NULL,
    TargetPercentage DECIMAL(12, 2) NOT NULL,
    Bonus INT NOT NULL,
    GroupBonus INT NOT NULL,
    SalesBonus INT NOT NULL,
    PRIMARY KEY (CompanyID, Year, Month)
);

CREATE TABLE teamleader_statistics (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    TeamLeaderID INT NOT NULL,
    UserID INT NOT NULL,
    Year INT NOT NULL,
    Month INT NOT NULL,
    Listen1 FLOAT NOT NULL,
    Listen1Comment TEXT NULL,
    Listen2 FLOAT NOT NULL,
    Listen2Comment TEXT NULL,
    Listen3 FLOAT NOT NULL,
    Listen3Comment TEXT NULL,
    Listen4 FLOAT NOT NULL,
    Listen4Comment TEXT NULL,
    Listen5 FLOAT NOT NULL,
    Listen5Comment TEXT NULL,
    Listen6 FLOAT NOT NULL,
    Listen6Comment TEXT NULL,
    AverageCurrent FLOAT NOT NULL,
    AverageTarget FLOAT NOT NULL,
    PercentCallDustributedTarget FLOAT NOT NULL,
    PercentFillQuestionsTarget FLOAT NOT NULL,
    AverageCallDurationTarget FLOAT NOT NULL,
    PercentTalk FLOAT NOT NULL,
    PercentTalkTarget FLOAT NOT NULL,
    EvaluationManager TEXT NULL,
    UserIDEdited INT NOT NULL,
    UNIQUE (UserID, Year, Month)
);

DELIMITER //

-- System

CREATE PROCEDURE sp_get_customersForDebits(DebitMonth INT, DebitYear INT, CustomerIDLast INT)
SELECT c.ID, c.SubscriberNum, c.Title, c.IsActive, c.EndService
FROM customers c
WHERE c.ID > CustomerIDLast
  AND (c.IsActive OR c.EndService >= MAKEDATE(DebitYear, 1) + INTERVAL (DebitMonth - 1) MONTH)
ORDER BY c.ID //

CREATE PROCEDURE sp_get_customersAllActive(CustomerIDLast INT, CompanyID INT)
SELECT c.ID, c.SubscriberNum, c.Title
FROM customers c
WHERE c.ID > CustomerIDLast AND c.IsActive AND (CompanyID IS NULL OR c.CompanyID = CompanyID)
ORDER BY c.ID //

CREATE PROCEDURE sp_get_customersSearch(CustomerIDLast INT, SearchCode INT, SearchParameter VARCHAR(200), isActive BOOLEAN, CompanyID INT)
SELECT c.ID, c.SubscriberNum, c.Title
FROM customers c
WHERE c.ID > CustomerIDLast AND c.IsActive = isActive AND (CompanyID IS NULL OR c.CompanyID = CompanyID)
  AND IF(SearchCode = 1, c.SubscriberNum, c.Title) LIKE CONCAT('%', SearchParameter, '%')
ORDER BY c.ID //

CREATE PROCEDURE sp_get_customer_docs(CustomerID INT)
SELECT d.* FROM customer_docs d WHERE d.CustomerID = CustomerID ORDER BY d.ID //

CREATE PROCEDURE sp_set_customer_docs(ID INT, CustomerID INT, IsPDF BOOLEAN, Title VARCHAR(200), FilePath VARCHAR(500), UserID INT, IsActive BOOLEAN)
BEGIN
    INSERT INTO customer_docs (ID, CustomerID, IsPDF, Title, FilePath, UserID, IsActive)
    VALUES (NULLIF(ID, 0), CustomerID, IsPDF, Title, FilePath, UserID, IsActive)
    ON DUPLICATE KEY UPDATE CustomerID = CustomerID, IsPDF = IsPDF, Title = Title, FilePath = FilePath,
        UserID = UserID, IsActive = IsActive;
    CALL sp_get_customer_docs(CustomerID);
END //

CREATE PROCEDURE sp_get_subnumber_isactive_by_customer(SubscriberNum VARCHAR(50), CustomerID INT)
SELECT IF(n.IsActive, 1, 0) AS isExistSubNum
FROM subscriber_nums n
WHERE n.SubscriberNum = SubscriberNum AND n.CustomerID = CustomerID
ORDER BY n.IsActive DESC LIMIT 1 //

CREATE PROCEDURE sp_get_IsReternFictive(CustomerID INT)
SELECT c.IsReternFictive FROM customers c WHERE c.ID = CustomerID //

CREATE PROCEDURE sp_set_IsReternFictive(CustomerID INT, IsReternFictive BOOLEAN)
UPDATE customers c SET c.IsReternFictive = IsReternFictive WHERE c.ID = CustomerID //

CREATE PROCEDURE sp_get_manage_subscribernum_inprocess()
SELECT n.* FROM subscriber_nums n WHERE n.IsInProcess ORDER BY n.ID //

CREATE PROCEDURE sp_get_next_question_in_script(LastID INT)
SELECT q.*
FROM script_questions q JOIN script_questions l ON l.ID = LastID
WHERE q.CallScriptID = l.CallScriptID AND q.ID > l.ID
ORDER BY q.ID LIMIT 1 //

CREATE PROCEDURE sp_get_first_question_all_script(LastID INT)
SELECT q.*, s.CallScriptPath
FROM script_questions q JOIN call_scripts s ON s.ID = q.CallScriptID
WHERE q.CallScriptID > LastID
  AND q.ID = (SELECT MIN(f.ID) FROM script_questions f WHERE f.CallScriptID = q.CallScriptID)
ORDER BY q.CallScriptID //

CREATE PROCEDURE sp_set_path_in_script(CallScriptID INT, CallScriptPath VARCHAR(500))
BEGIN
    UPDATE call_scripts s SET s.CallScriptPath = CallScriptPath WHERE s.ID = CallScriptID;
    SELECT CallScriptID;
END //

CREATE PROCEDURE sp_set_idxQuestion_active(QuestionID INT, QuestionTextID INT, IsDeleteAnswers BOOLEAN)
BEGIN
    UPDATE script_questions q SET q.QuestionTextID = QuestionTextID, q.IsActive = 1 WHERE q.ID = QuestionID;
    UPDATE script_answers a SET a.IsActive = 0 WHERE IsDeleteAnswers AND a.QuestionID = QuestionID;
END //

CREATE PROCEDURE sp_set_idxAnswer_active(QuestionID INT, AnswerID INT)
UPDATE script_answers a SET a.IsActive = 1 WHERE a.ID = AnswerID AND a.QuestionID = QuestionID //

-- Customer Dashboard

CREATE PROCEDURE sp_get_dashboard_user_login(customer_code VARCHAR(50), customer_password VARCHAR(100), company_id INT)
SELECT c.* FROM customers c
WHERE c.SubscriberNum = customer_code AND c.Password = customer_password AND c.CompanyID = company_id AND c.IsActive //

CREATE PROCEDURE sp_update_dashboard_user_verification_code(customer_id INT, customer_varification_code VARCHAR(50))
BEGIN
    UPDATE customers c SET c.VerificationCode = customer_varification_code WHERE c.ID = customer_id;
    SELECT c.* FROM customers c WHERE c.ID = customer_id;
END //

CREATE PROCEDURE sp_dashboard_user_login_confirm_verification(customer_id INT, customer_varification_code VARCHAR(50), company_id INT)
SELECT c.* FROM customers c
WHERE c.ID = customer_id AND c.VerificationCode = customer_varification_code AND c.CompanyID = company_id //

CREATE PROCEDURE sp_get_dashboard_company_details(company_id INT)
SELECT co.* FROM companies co WHERE co.ID = company_id //

CREATE PROCEDURE sp_set_logs(mess_desc TEXT)
INSERT INTO logs (MessDesc) VALUES (mess_desc) //

-- The counters of a customer's calls up to EndTime: all of them from StartDate, EndTime's day,
-- the 7 days up to EndTime, EndTime's month, and that month per day.
CREATE PROCEDURE calls_counters_forDashBoard(CustomerID INT, StartDate DATETIME, EndTime DATETIME)
BEGIN
    SELECT COUNT(*) AS CountCalls FROM calls c
    WHERE c.CustomerID = CustomerID AND c.CallTime BETWEEN StartDate AND EndTime;
    SELECT COUNT(*) AS CountCalls FROM calls c
    WHERE c.CustomerID = CustomerID AND c.CallTime BETWEEN DATE(EndTime) AND EndTime;
    SELECT COUNT(*) AS CountCalls FROM calls c
    WHERE c.CustomerID = CustomerID AND c.CallTime > EndTime - INTERVAL 7 DAY AND c.CallTime <= EndTime;
    SELECT COUNT(*) AS CountCalls FROM calls c
    WHERE c.CustomerID = CustomerID AND c.CallTime BETWEEN DATE_FORMAT(EndTime, '%Y-%m-01') AND EndTime;
    SELECT DAY(c.CallTime) AS CallDay, COUNT(*) AS CountCalls FROM calls c
    WHERE c.CustomerID = CustomerID AND c.CallTime BETWEEN DATE_FORMAT(EndTime, '%Y-%m-01') AND EndTime
    GROUP BY DAY(c.CallTime) ORDER BY CallDay;
END //

CREATE PROCEDURE sp_get_count_calls_6month_forDashBoard(CustomerID INT, StartDate DATETIME, EndTime DATETIME)
SELECT YEAR(c.CallTime) AS CallYear, MONTH(c.CallTime) AS CallMonth, COUNT(*) AS CountCalls FROM calls c
WHERE c.CustomerID = CustomerID AND c.CallTime <= EndTime
  AND c.CallTime >= DATE_FORMAT(EndTime, '%Y-%m-01') - INTERVAL 5 MONTH
GROUP BY CallYear, CallMonth ORDER BY CallYear, CallMonth //

CREATE PROCEDURE sp_get_calls_desc_forDashBoard(CustomerID INT, StartDate DATETIME, EndTime DATETIME)
BEGIN
    SELECT c.* FROM calls c
    WHERE c.CustomerID = CustomerID AND c.CallTime BETWEEN StartDate AND EndTime ORDER BY c.ID;
    CALL calls_counters_forDashBoard(CustomerID, StartDate, EndTime);
    CALL sp_get_count_calls_6month_forDashBoard(CustomerID, StartDate, EndTime);
END //

CREATE PROCEDURE sp_get_calls_desc_forDashBoardSmall(CustomerID INT, StartDate DATETIME, EndTime DATETIME, LastID INT)
SELECT c.* FROM calls c
WHERE c.CustomerID = CustomerID AND c.CallTime BETWEEN StartDate AND EndTime AND c.ID > LastID
ORDER BY c.ID //

CREATE PROCEDURE sp_get_counters_forDashBoard(CustomerID INT, StartDate DATETIME, EndTime DATETIME)
BEGIN
    CALL calls_counters_forDashBoard(CustomerID, StartDate, EndTime);
    SELECT c.Title FROM customers c WHERE c.ID = CustomerID;
END //

CREATE PROCEDURE sp_get_dashboard_notAvailabityReasonsTimes()
BEGIN
    SELECT r.* FROM not_availability_reasons r ORDER BY r.ID;
    SELECT t.* FROM not_availability_time_intervals t ORDER BY t.ID;
END //

CREATE PROCEDURE sp_get_contactAvailability_forDashBoard(CustomerID INT, IsActiveNow BOOLEAN)
SELECT ct.* FROM contacts ct
WHERE ct.CustomerID = CustomerID AND (NOT IsActiveNow OR ct.IsAvailable)
ORDER BY ct.ID //

CREATE PROCEDURE sp_set_contactAvailabilityFromDashBoardNew(CustomerID INT, user_id INT, ReasonID INT, TimeIntervalID INT, IsAvailabity BOOLEAN)
BEGIN
    UPDATE contacts ct SET ct.IsAvailable = IsAvailabity, ct.ReasonID = ReasonID, ct.TimeIntervalID = TimeIntervalID
    WHERE ct.ID = user_id AND ct.CustomerID = CustomerID;
    CALL sp_get_contactAvailability_forDashBoard(CustomerID, 0);
END //

CREATE PROCEDURE sp_get_calls_desc_forDashBoardSendEmail(CallID INT)
SELECT c.*, cu.Title AS CustomerTitle
FROM calls c JOIN customers cu ON cu.ID = c.CustomerID
WHERE c.ID = CallID //

CREATE PROCEDURE sp_set_calls_isdone(CallID INT, IsDone BOOLEAN)
UPDATE calls c SET c.IsDone = IsDone WHERE c.ID = CallID //

CREATE PROCEDURE sp_set_calls_handling(CallID INT, HandlingID INT, HandlingDesc TEXT, ContactID INT)
UPDATE calls c SET c.HandlingID = HandlingID, c.HandlingDesc = HandlingDesc, c.ContactID = ContactID
WHERE c.ID = CallID //

CREATE PROCEDURE sp_get_binaTopicsArticles(CustomerID INT)
BEGIN
    SELECT t.* FROM bina_topics t WHERE t.CustomerID = CustomerID ORDER BY t.ID;
    SELECT a.* FROM bina_articles a WHERE a.CustomerID = CustomerID ORDER BY a.ID;
    SELECT ta.* FROM bina_topics_articles ta JOIN bina_articles a ON a.ID = ta.ArticleID
    WHERE a.CustomerID = CustomerID ORDER BY ta.ArticleID, ta.TopicID;
    SELECT c.Title FROM customers c WHERE c.ID = CustomerID;
END //

CREATE PROCEDURE sp_set_binaTopic(ID INT, CustomerID INT, TopicName VARCHAR(200), IsActive BOOLEAN, ContactID INT)
BEGIN
    INSERT INTO bina_topics (ID, CustomerID, TopicName, IsActive, ContactID)
    VALUES (NULLIF(ID, 0), CustomerID, TopicName, IsActive, ContactID)
    ON DUPLICATE KEY UPDATE CustomerID = CustomerID, TopicName = TopicName, IsActive = IsActive, ContactID = ContactID;
    SELECT IF(ID = 0, LAST_INSERT_ID(), ID) AS TopicID;
END //

CREATE PROCEDURE sp_set_binaArticle(ID INT, CustomerID INT, Title VARCHAR(200), ArticleText TEXT, Tags VARCHAR(500), IsActive BOOLEAN, ContactID INT, listTopicsID VARCHAR(1000))
BEGIN
    INSERT INTO bina_articles (ID, CustomerID, Title, ArticleText, Tags, IsActive, ContactID)
    VALUES (NULLIF(ID, 0), CustomerID, Title, ArticleText, Tags, IsActive, ContactID)
    ON DUPLICATE KEY UPDATE CustomerID = CustomerID, Title = Title, ArticleText = ArticleText, Tags = Tags,
        IsActive = IsActive, ContactID = ContactID;
    IF ID = 0 THEN
        SET ID = LAST_INSERT_ID();
    END IF;
    DELETE ta FROM bina_topics_articles ta WHERE ta.ArticleID = ID;
    INSERT INTO bina_topics_articles (TopicID, ArticleID)
    SELECT t.ID, ID FROM bina_topics t WHERE FIND_IN_SET(t.ID, REPLACE(listTopicsID, ' ', ''));
    SELECT ID AS ArticleID;
    SELECT a.* FROM bina_articles a WHERE a.CustomerID = CustomerID ORDER BY a.ID;
    SELECT ta.* FROM bina_topics_articles ta JOIN bina_articles a ON a.ID = ta.ArticleID
    WHERE a.CustomerID = CustomerID ORDER BY ta.ArticleID, ta.TopicID;
END //

CREATE PROCEDURE sp_set_binaCounts(ID INT, TypeAction VARCHAR(50))
INSERT INTO bina_counts (ArticleID, TypeAction, Counts) VALUES (ID, TypeAction, 1)
ON DUPLICATE KEY UPDATE Counts = Counts + 1 //

CREATE PROCEDURE sp_get_customerDescription()
SELECT c.ID, c.Title, c.Description FROM customers c ORDER BY c.ID //

-- Activity and the methods after it

CREATE PROCEDURE sp_get_customer_manager_users(CompanyID INT)
SELECT u.* FROM users u WHERE u.IsCustomerManager AND u.CompanyID = CompanyID ORDER BY u.ID //

CREATE PROCEDURE sp_get_all_users(CompanyID INT)
SELECT u.* FROM users u WHERE CompanyID IS NULL OR u.CompanyID = CompanyID ORDER BY u.ID //

CREATE PROCEDURE sp_set_user(ID INT, FirstName VARCHAR(100), LastName VARCHAR(100), Username VARCHAR(100), Password VARCHAR(100),
    IsActive BOOLEAN, Pph FLOAT, Bonus FLOAT, MinMsgToBonus INT, CoefficientEmMsg INT, customers_only VARCHAR(1000), user_tz VARCHAR(100),
    SecurityLevel_1 BOOLEAN, SecurityLevel_2 BOOLEAN, SecurityLevel_3 BOOLEAN, SecurityLevel_4 BOOLEAN, SecurityLevel_5 BOOLEAN,
    StartDateWork DATETIME, Experience INT, AgentID INT, TeamLeader BOOLEAN, ConnectToTeamLeader INT, permission_id INT, IsCRM BOOLEAN,
    MeckanoWorkerTag INT, CompanyID INT, IsCustomerManager BOOLEAN)
BEGIN
    INSERT INTO users (ID, FirstName, LastName, Username, Password, IsActive, Pph, Bonus, MinMsgToBonus, CoefficientEmMsg,
        customers_only, user_tz, SecurityLevel_1, SecurityLevel_2, SecurityLevel_3, SecurityLevel_4, SecurityLevel_5,
        StartDateWork, Experience, AgentID, TeamLeader, ConnectToTeamLeader, permission_id, IsCRM, MeckanoWorkerTag,
        CompanyID, IsCustomerManager)
    VALUES (NULLIF(ID, 0), FirstName, LastName, Username, Password, IsActive, Pph, Bonus, MinMsgToBonus, CoefficientEmMsg,
        customers_only, user_tz, SecurityLevel_1, SecurityLevel_2, SecurityLevel_3, SecurityLevel_4, SecurityLevel_5,
        StartDateWork, Experience, AgentID, TeamLeader, ConnectToTeamLeader, permission_id, IsCRM, MeckanoWorkerTag,
        CompanyID, IsCustomerManager)
    ON DUPLICATE KEY UPDATE FirstName = FirstName, LastName = LastName, Username = Username, Password = Password,
        IsActive = IsActive, Pph = Pph, Bonus = Bonus, MinMsgToBonus = MinMsgToBonus, CoefficientEmMsg = CoefficientEmMsg,
        customers_only = customers_only, user_tz = user_tz, SecurityLevel_1 = SecurityLevel_1,
        SecurityLevel_2 = SecurityLevel_2, SecurityLevel_3 = SecurityLevel_3, SecurityLevel_4 = SecurityLevel_4,
        SecurityLevel_5 = SecurityLevel_5, StartDateWork = StartDateWork, Experience = Experience, AgentID = AgentID,
        TeamLeader = TeamLeader, ConnectToTeamLeader = ConnectToTeamLeader, permission_id = permission_id, IsCRM = IsCRM,
        MeckanoWorkerTag = MeckanoWorkerTag, CompanyID = CompanyID, IsCustomerManager = IsCustomerManager;
    SELECT IF(ID = 0, LAST_INSERT_ID(), ID) AS ID;
END //

CREATE PROCEDURE sp_get_user_login(UserName VARCHAR(100), UserPassword VARCHAR(100))
SELECT u.* FROM users u WHERE u.Username = UserName AND u.Password = UserPassword AND u.IsActive //

CREATE PROCEDURE sp_set_user_login(UserName VARCHAR(100), UserIP VARCHAR(50), IsLogin BOOLEAN, ErrorMessage TEXT)
INSERT INTO user_logins (UserName, UserIP, IsLogin, ErrorMessage) VALUES (UserName, UserIP, IsLogin, ErrorMessage) //

CREATE PROCEDURE sp_set_user_device(ID INT, DeviceId VARCHAR(200))
UPDATE users u SET u.DeviceId = DeviceId WHERE u.ID = ID //

CREATE PROCEDURE sp_set_BackOfficeChanges(UserID INT, CustomerID INT, ScreenID INT, DescChange TEXT)
INSERT INTO backoffice_changes (UserID, CustomerID, ScreenID, DescChange) VALUES (UserID, CustomerID, ScreenID, DescChange) //

CREATE PROCEDURE sp_get_BackOfficeChanges_filters()
BEGIN
    SELECT u.ID, u.FirstName, u.LastName FROM users u ORDER BY u.ID;
    SELECT s.* FROM backoffice_screens s ORDER BY s.ID;
END //

CREATE PROCEDURE sp_get_callReportsUsers(UserID INT, CustomerID INT, FromDateTime DATETIME, ToDateTime DATETIME, lastID INT)
SELECT c.* FROM calls c
WHERE c.CallTime BETWEEN FromDateTime AND ToDateTime AND c.ID > lastID
  AND (UserID = 0 OR c.UserID = UserID) AND (CustomerID = 0 OR c.CustomerID = CustomerID)
ORDER BY c.ID //

CREATE PROCEDURE sp_get_crm_tables()
BEGIN
    SELECT t.* FROM crm_tables t WHERE t.TableName = 'TicketTypes' ORDER BY t.ID;
    SELECT t.* FROM crm_tables t WHERE t.TableName = 'TicketTitles' ORDER BY t.ID;
    SELECT t.* FROM crm_tables t WHERE t.TableName = 'TicketPriorities' ORDER BY t.ID;
    SELECT t.* FROM crm_tables t WHERE t.TableName = 'TicketStatuses' ORDER BY t.ID;
    SELECT t.* FROM crm_tables t WHERE t.TableName = 'TicketConservationTitles' ORDER BY t.ID;
    SELECT t.* FROM crm_tables t WHERE t.TableName = 'TicketChannelReceive' ORDER BY t.ID;
    SELECT u.ID, u.FirstName, u.LastName FROM users u WHERE u.IsCRM ORDER BY u.ID;
END //

CREATE PROCEDURE sp_set_crm_tables(TableName VARCHAR(50), ID INT, Name VARCHAR(200), TicketTypeID INT, IsActive BOOLEAN)
INSERT INTO crm_tables (ID, TableName, Name, TicketTypeID, IsActive) VALUES (NULLIF(ID, 0), TableName, Name, TicketTypeID, IsActive)
ON DUPLICATE KEY UPDATE TableName = TableName, Name = Name, TicketTypeID = TicketTypeID, IsActive = IsActive //

CREATE PROCEDURE sp_get_crm_tickets(CustomerID INT, LastID INT, FromDate DATE, ToDate DATE)
SELECT t.* FROM crm_tickets t
WHERE t.CustomerID = CustomerID AND t.ID > LastID AND t.CreatedDate >= FromDate AND t.CreatedDate < ToDate + INTERVAL 1 DAY
ORDER BY t.ID //

CREATE PROCEDURE sp_get_new_crm_tickets(FromDate DATE, ToDate DATE, CompanyID INT)
SELECT t.*, c.Title AS CustomerTitle FROM crm_tickets t JOIN customers c ON c.ID = t.CustomerID
WHERE c.CompanyID = CompanyID AND t.CreatedDate >= FromDate AND t.CreatedDate < ToDate + INTERVAL 1 DAY
ORDER BY t.ID //

CREATE PROCEDURE sp_set_crm_ticket(ID INT, CustomerID INT, TicketTypeID INT, TicketTitleID INT, TicketPriorityID INT, TicketStatusID INT,
    TicketDesc TEXT, TicketChannelReceiveID INT, TicketDateReturn DATETIME, TicketConservationActions TEXT, TicketDateCancellation DATETIME,
    TicketConservationTitleID INT, TicketContact VARCHAR(200), UserCreatedID INT, UserModifiedID INT)
BEGIN
    INSERT INTO crm_tickets (ID, CustomerID, TicketTypeID, TicketTitleID, TicketPriorityID, TicketStatusID, TicketDesc,
        TicketChannelReceiveID, TicketDateReturn, TicketConservationActions, TicketDateCancellation, TicketConservationTitleID,
        TicketContact, UserCreatedID, UserModifiedID)
    VALUES (NULLIF(ID, 0), CustomerID, TicketTypeID, TicketTitleID, TicketPriorityID, TicketStatusID, TicketDesc,
        TicketChannelReceiveID, TicketDateReturn, TicketConservationActions, TicketDateCancellation, TicketConservationTitleID,
        TicketContact, UserCreatedID, UserModifiedID)
    ON DUPLICATE KEY UPDATE CustomerID = CustomerID, TicketTypeID = TicketTypeID, TicketTitleID = TicketTitleID,
        TicketPriorityID = TicketPriorityID, TicketStatusID = TicketStatusID, TicketDesc = TicketDesc,
        TicketChannelReceiveID = TicketChannelReceiveID, TicketDateReturn = TicketDateReturn,
        TicketConservationActions = TicketConservationActions, TicketDateCancellation = TicketDateCancellation,
        TicketConservationTitleID = TicketConservationTitleID, TicketContact = TicketContact, UserModifiedID = UserModifiedID;
    SELECT IF(ID = 0, LAST_INSERT_ID(), ID) AS ID;
END //

CREATE PROCEDURE GetOpenedCancellationTicket(CustomerID INT)
SELECT t.* FROM crm_tickets t WHERE t.CustomerID = CustomerID AND t.TicketDateCancellation > NOW() ORDER BY t.ID //

CREATE PROCEDURE sp_set_bonus_parameters(CompanyID INT, Month INT, Year INT, FixedGroupTarget DECIMAL(12, 2),
    TargetPercentage DECIMAL(12, 2), Bonus INT, GroupBonus INT, SalesBonus INT)
INSERT INTO crm_bonus_parameters (CompanyID, Year, Month, FixedGroupTarget, TargetPercentage, Bonus, GroupBonus, SalesBonus)
VALUES (CompanyID, Year, Month, FixedGroupTarget, TargetPercentage, Bonus, GroupBonus, SalesBonus)
ON DUPLICATE KEY UPDATE FixedGroupTarget = FixedGroupTarget, TargetPercentage = TargetPercentage, Bonus = Bonus,
    GroupBonus = GroupBonus, SalesBonus = SalesBonus //

CREATE PROCEDURE sp_initialize_bonus_parameters(CompanyID INT, month INT, year INT)
SELECT p.* FROM crm_bonus_parameters p
WHERE p.CompanyID = CompanyID AND p.Year * 12 + p.Month <= year * 12 + month
ORDER BY p.Year DESC, p.Month DESC LIMIT 1 //

-- Per CRM user of the company: the tickets the user created in the month and the bonuses they earn.
CREATE PROCEDURE sp_get_new_crm_bonus(FixedGroupTarget DECIMAL(12, 2), TargetPercentage DECIMAL(12, 2), Bonus INT, GroupBonus INT,
    SalesBonus INT, Month INT, Year INT, CompanyID INT)
BEGIN
    DECLARE CompanyTickets INT;
    SELECT COUNT(*) INTO CompanyTickets FROM crm_tickets t JOIN customers c ON c.ID = t.CustomerID
    WHERE c.CompanyID = CompanyID AND YEAR(t.CreatedDate) = Year AND MONTH(t.CreatedDate) = Month;
    SELECT b.*, b.PersonalBonus + b.GroupBonus + b.SalesBonus AS TotalBonus
    FROM (SELECT u.ID AS UserID, u.FirstName, u.LastName, COUNT(t.ID) AS Tickets,
            IF(COUNT(t.ID) >= FixedGroupTarget * TargetPercentage / 100, Bonus, 0) AS PersonalBonus,
            IF(CompanyTickets >= FixedGroupTarget, GroupBonus, 0) AS GroupBonus,
            SalesBonus * COUNT(t.ID) AS SalesBonus
        FROM users u LEFT JOIN crm_tickets t
            ON t.UserCreatedID = u.ID AND YEAR(t.CreatedDate) = Year AND MONTH(t.CreatedDate) = Month
        WHERE u.IsCRM AND u.CompanyID = CompanyID
        GROUP BY u.ID, u.FirstName, u.LastName) b
    ORDER BY b.UserID;
END //

CREATE PROCEDURE sp_get_teamleader_users()
BEGIN
    SELECT u.ID, u.FirstName, u.LastName, u.ConnectToTeamLeader FROM users u WHERE NOT u.TeamLeader ORDER BY u.ID;
    SELECT u.ID, u.FirstName, u.LastName FROM users u WHERE u.TeamLeader ORDER BY u.ID;
END //

CREATE PROCEDURE sp_get_teamleader_statistic(FromDate DATETIME, ToDate DATETIME, UserID INT, TeamLeaderID INT)
SELECT s.* FROM teamleader_statistics s
WHERE MAKEDATE(s.Year, 1) + INTERVAL (s.Month - 1) MONTH BETWEEN DATE_FORMAT(FromDate, '%Y-%m-01') AND ToDate
  AND (UserID = 0 OR s.UserID = UserID) AND (TeamLeaderID = 0 OR s.TeamLeaderID = TeamLeaderID)
ORDER BY s.Year, s.Month, s.UserID //

CREATE PROCEDURE sp_set_teamleader_statistic(TeamLeaderID INT, UserID INT, Year INT, Month INT,
    Listen1 FLOAT, Listen1Comment TEXT, Listen2 FLOAT, Listen2Comment TEXT, Listen3 FLOAT, Listen3Comment TEXT,
    Listen4 FLOAT, Listen4Comment TEXT, Listen5 FLOAT, Listen5Comment TEXT, Listen6 FLOAT, Listen6Comment TEXT,
    AverageCurrent FLOAT, AverageTarget FLOAT, PercentCallDustributedTarget FLOAT, PercentFillQuestionsTarget FLOAT,
    AverageCallDurationTarget FLOAT, PercentTalk FLOAT, PercentTalkTarget FLOAT, EvaluationManager TEXT, UserIDEdited INT)
BEGIN
    INSERT INTO teamleader_statistics (TeamLeaderID, UserID, Year, Month, Listen1, Listen1Comment, Listen2, Listen2Comment,
        Listen3, Listen3Comment, Listen4, Listen4Comment, Listen5, Listen5Comment, Listen6, Listen6Comment, AverageCurrent,
        AverageTarget, PercentCallDustributedTarget, PercentFillQuestionsTarget, AverageCallDurationTarget, PercentTalk,
        PercentTalkTarget, EvaluationManager, UserIDEdited)
    VALUES (TeamLeaderID, UserID, Year, Month, Listen1, Listen1Comment, Listen2, Listen2Comment,
        Listen3, Listen3Comment, Listen4, Listen4Comment, Listen5, Listen5Comment, Listen6, Listen6Comment, AverageCurrent,
        AverageTarget, PercentCallDustributedTarget, PercentFillQuestionsTarget, AverageCallDurationTarget, PercentTalk,
        PercentTalkTarget, EvaluationManager, UserIDEdited)
    ON DUPLICATE KEY UPDATE TeamLeaderID = TeamLeaderID, Listen1 = Listen1, Listen1Comment = Listen1Comment,
        Listen2 = Listen2, Listen2Comment = Listen2Comment, Listen3 = Listen3, Listen3Comment = Listen3Comment,
        Listen4 = Listen4, Listen4Comment = Listen4Comment, Listen5 = Listen5, Listen5Comment = Listen5Comment,
        Listen6 = Listen6, Listen6Comment = Listen6Comment, AverageCurrent = AverageCurrent, AverageTarget = AverageTarget,
        PercentCallDustributedTarget = PercentCallDustributedTarget, PercentFillQuestionsTarget = PercentFillQuestionsTarget,
        AverageCallDurationTarget = AverageCallDurationTarget, PercentTalk = PercentTalk, PercentTalkTarget = PercentTalkTarget,
        EvaluationManager = EvaluationManager, UserIDEdited = UserIDEdited;
    SELECT s.ID FROM teamleader_statistics s WHERE s.UserID = UserID AND s.Year = Year AND s.Month = Month;
END //

CREATE PROCEDURE sp_get_manage_subscribernum()
SELECT n.*, c.Title AS CustomerTitle FROM subscriber_nums n LEFT JOIN customers c ON c.ID = n.CustomerID ORDER BY n.ID //

CREATE PROCEDURE sp_get_manage_subscribernum_new()
SELECT n.*, c.Title AS CustomerTitle FROM subscriber_nums n LEFT JOIN customers c ON c.ID = n.CustomerID
WHERE n.IsNew ORDER BY n.ID //

CREATE PROCEDURE sp_set_manage_subscribernum(ID INT, SubscriberNum VARCHAR(50), CustomerID INT, CustomerNameTmp VARCHAR(200),
    BizCategoryID INT, IsActive BOOLEAN, SubscriberNumDesc VARCHAR(500), IsNeutralization BOOLEAN, IsSpecifiedBoard BOOLEAN,
    ConnectCustomerID INT, IsNotUse BOOLEAN, IsBlock BOOLEAN, IsInProcess BOOLEAN, UserID INT, IsReternFictive BOOLEAN)
BEGIN
    INSERT INTO subscriber_nums (ID, SubscriberNum, CustomerID, CustomerNameTmp, BizCategoryID, IsActive, SubscriberNumDesc,
        IsNeutralization, IsSpecifiedBoard, ConnectCustomerID, IsNotUse, IsBlock, IsInProcess, UserID, IsReternFictive)
    VALUES (NULLIF(ID, 0), SubscriberNum, CustomerID, CustomerNameTmp, BizCategoryID, IsActive, SubscriberNumDesc,
        IsNeutralization, IsSpecifiedBoard, ConnectCustomerID, IsNotUse, IsBlock, IsInProcess, UserID, IsReternFictive)
    ON DUPLICATE KEY UPDATE SubscriberNum = SubscriberNum, CustomerID = CustomerID, CustomerNameTmp = CustomerNameTmp,
        BizCategoryID = BizCategoryID, IsActive = IsActive, SubscriberNumDesc = SubscriberNumDesc,
        IsNeutralization = IsNeutralization, IsSpecifiedBoard = IsSpecifiedBoard, ConnectCustomerID = ConnectCustomerID,
        IsNotUse = IsNotUse, IsBlock = IsBlock, IsInProcess = IsInProcess, UserID = UserID, IsReternFictive = IsReternFictive;
    SELECT IF(ID = 0, LAST_INSERT_ID(), ID) AS ID;
END //

CREATE PROCEDURE sp_set_manage_subscribernum_new(ID VARCHAR(1000), UserID INT)
UPDATE subscriber_nums n SET n.IsNew = 0, n.HandledUserID = UserID WHERE FIND_IN_SET(n.ID, REPLACE(ID, ' ', '')) //

CREATE PROCEDURE sp_CustomerPortal_Update(CustomerID INT, FormID INT)
BEGIN
    UPDATE customers c SET c.PortalFormID = FormID, c.PortalKey = IFNULL(c.PortalKey, UUID()) WHERE c.ID = CustomerID;
    SELECT c.PortalKey FROM customers c WHERE c.ID = CustomerID;
END //

DELIMITER ;
