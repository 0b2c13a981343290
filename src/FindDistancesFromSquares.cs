using globals;
using static globals.__Global;

namespace FindDistancesFromSquares {
public static class __Global {
/// <summary>
/// FindDistancesFromSquares: Find squares that can be reached from the passed square
/// (PieceX, PieceY).
/// For each square reached, SquareToSquares[PieceY, PieceX, ToY, ToX] receives
/// the access, the distance and up to three prior squares of the shortest routes.
/// ReachedFlag, ReachedShieldBomb and ReachedSpyByRangeMove tell whether the enemy flag,
/// a shield bomb near the AI's flag or the spy by a scout's range move was reached.
/// </summary>
public static void FindDistancesFromSquares(
byte PieceRank,
byte PieceX,
byte PieceY,
byte PieceSide,
globals.PerceivedSet PiecePerceivedState,
ref bool ReachedFlag,
ref bool ReachedShieldBomb,
ref bool ReachedSpyByRangeMove) {
// The parameters are copied into Pv, which every helper takes by ref, so their writes persist. The
// finally block copies the three Reached flags back to the callers even if a step throws.
PieceVars Pv = default(PieceVars);
Pv.PieceRank = PieceRank;
Pv.PieceSide = PieceSide;
Pv.PiecePerceivedState = PiecePerceivedState;
Pv.PieceX = PieceX;
Pv.PieceY = PieceY;
Pv.ReachedSpyByRangeMove = ReachedSpyByRangeMove;
Pv.ReachedFlag = ReachedFlag;
Pv.ReachedShieldBomb = ReachedShieldBomb;
try{
bool KeepGoing;
byte GetList;
byte I0;
byte A0;
byte B0;
byte Temp;
Temp=0;
// ------------------------//
// Initialize variables.
Pv.CurrentSquareList=new ReadWriteListRecord[2, 100];
// Evaluated and SquareToSquares use 0-based indexes (coordinate minus 1). NodeSquareInfo is
// indexed with the 1-based coordinates directly.
Pv.Evaluated=new bool[10, 10];
// Calc current square's opponent side
Pv.OSide=otherside.__Global.OtherSide(Pv.PieceSide);
// Clear all control lists
for (I0=1; (I0<=2); I0++) {
// Each list holds 100 entries. A square is written only on its first reach, after Evaluated is
// set, so one pass never writes more than the 100 board squares.
for (A0=1; (A0<=100); A0++) {
Pv.CurrentSquareList[I0-1, A0-1]= new ReadWriteListRecord();
Pv.CurrentSquareList[I0-1, A0-1].ReadWriteX=0;
Pv.CurrentSquareList[I0-1, A0-1].ReadWriteY=0;
}
}
// Clear this square's data
for (B0=1; (B0<=10); B0++) {
for (I0=1; (I0<=10); I0++) {

// Only Access is reset here. The other fields of an entry are rewritten when the square is first
// reached, so stale values remain only where Access stays AccessNotEvaluated.
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, B0-1, I0-1].Access = globals.AccessSet.AccessNotEvaluated;

}
}
Pv.ReachedFlag=false;
Pv.ReachedShieldBomb=false;
Pv.ReachedSpyByRangeMove=false;
// FreeRange counts the squares reached with the access value 1 within the distance limit.
InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Pv.PieceY, Pv.PieceX].FreeRange = 0;
// ------------------------//
// First write to list: this square
Pv.WriteList=0;
// Distance 1 is odd, so the first pass reads list 0, where the start square is written here.
Pv.WriteCount=1;
Pv.CurrentSquareList[Pv.WriteList, Pv.WriteCount-1].ReadWriteX=Pv.PieceX;
Pv.CurrentSquareList[Pv.WriteList, Pv.WriteCount-1].ReadWriteY=Pv.PieceY;
// ------------------------//
// Repeat to find the squares that can be reached next.
for (B0=1; (B0<=10); B0++) {
for (I0=1; (I0<=10); I0++) {

Pv.Evaluated[B0-1, I0-1] = false;

}
}
// The start square is marked before the search, so it is never routed to itself and its own Access
// stays AccessNotEvaluated.
Pv.Evaluated[Pv.PieceY-1, Pv.PieceX-1]=true;
KeepGoing=true;
Pv.CurrentDistance=1;
// Maximum distance to calculate
switch (Pv.PieceSide) {
// Side 1 searches up to 20 moves. A side 2 scout searches 2, any other side 2 piece 10. Any other
// side value leaves Temp at 0, so no pass runs.
case 1:
Temp=20;
break;
case 2:
if (Pv.PieceRank==9) {
Temp=2;
}else{
Temp=10;
}
break;
}
while ((KeepGoing && (Pv.CurrentDistance<=Temp))) {
// The two lists alternate. Distance 1 reads list 0 and writes list 1, distance 2 reads list 1 and
// writes list 0, and so on.
if (((Pv.CurrentDistance % 2)!=0)) {
GetList=0;
Pv.WriteList=1;
}else{
GetList=1;
Pv.WriteList=0;
}
// ------------//
// Write to list control variables
A0=Pv.WriteCount;
Pv.WriteCount=0;
// Prevent infinite loop.
KeepGoing=false;
// ------------//
// Until all squares of the read list will be checked, write new squares
// that can be reached to write list.
// A0: Squares written to write list last time

if ((A0!=0)) {
// If the previous pass wrote nothing, KeepGoing stays false and the search ends before the
// distance limit.
KeepGoing=true;
for (I0=1; (I0<=A0); I0++) {
// Read a square that can be reached from the list
Pv.CurrentX=Pv.CurrentSquareList[GetList, I0-1].ReadWriteX;
Pv.CurrentY=Pv.CurrentSquareList[GetList, I0-1].ReadWriteY;
KeepGoing=true;
// ------//
// Scouts search along lines, other pieces the adjacent squares
if ((Pv.PieceRank==9)) {
ForScout(ref Pv);
}else{
ForMobileOnly(ref Pv);
}
}
}
// ------//
// Next distance
Pv.CurrentDistance++;
}

}finally{ReachedSpyByRangeMove=Pv.ReachedSpyByRangeMove;ReachedFlag=Pv.ReachedFlag;ReachedShieldBomb=Pv.ReachedShieldBomb;}}
static void Route(ref PieceVars Pv, byte FromX, byte FromY, byte ToX, byte ToY) {
FromVars Fv=default(FromVars);Fv.ToY=ToY;Fv.ToX=ToX;
// Squares with SquareID 0 are never routed. Any square with a nonzero SquareID must lie in 1..10,
// because the Evaluated and SquareToSquares indexes below subtract 1.
if (!(InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].SquareID != 0)) {
return ;
}
// If the square was already checked, return.
// However, if the new route is as short, add it as a prior square (at most three).
if (Pv.Evaluated[Fv.ToY-1, Fv.ToX-1]) {

// A repeated reach at the same distance adds another prior square, up to three. A reach at a
// longer distance is ignored, so prior squares always lie on shortest routes.
if (((Pv.CurrentDistance==InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].ToSquareDistance
) 
    && 
       (InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquares<3))) {
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquares=((byte)(InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquares+1));
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquare[InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquares-1].RouteSquareX=Pv.CurrentX;
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquare[InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquares-1].RouteSquareY=Pv.CurrentY;

}

return ;

}
// If the target square is not checked:
Pv.Evaluated[Fv.ToY-1, Fv.ToX-1]=true;
// The square is marked before its access is calculated, so a square with AccessStop still gets a
// distance and prior square. It is never written to the next list, though, so the search does not
// continue from it.
Fv.AccessToUse = CalcAccess(ref Pv, ref Fv);
SetSquareToSquares(ref Pv, ref Fv);
}
/// <summary>
/// The strongest adjacent pieces are computed once per square and node. They are cached under
/// AdjacentPiecesFound, with index 0 for side 1 and index 1 for side 2.
/// </summary>
static AccessSet CalcAccess(ref PieceVars Pv, ref FromVars Fv) {AccessSet Result = default;AdjacentRiskVars Av=default;byte Perceived;if (!(InprogressNode[InprogressMove.CurrentPly-1].AdjacentPiecesFound[Fv.ToY-1, Fv.ToX-1])) {

// Find the strongest adjacent pieces of both sides once per square
InprogressNode[InprogressMove.CurrentPly-1].AdjacentPieces[Fv.ToY-1, Fv.ToX-1, 0] = AdjacentStrongestPiecesInfoAsSeenByAI.__Global.AdjacentStrongestPiecesInfoAsSeenByAI(Fv.ToX, Fv.ToY, 1);
InprogressNode[InprogressMove.CurrentPly-1].AdjacentPieces[Fv.ToY-1, Fv.ToX-1, 1] = AdjacentStrongestPiecesInfoAsSeenByAI.__Global.AdjacentStrongestPiecesInfoAsSeenByAI(Fv.ToX, Fv.ToY, 2);
InprogressNode[InprogressMove.CurrentPly-1].AdjacentPiecesFound[Fv.ToY-1, Fv.ToX-1] = true;

}
// The moving piece's own side and the opponent side select the two cached entries.
Av.AdjacentRisk = RiskToLoseToKnownOrGuessedAdjacentPiece.__Global.RiskToLoseToKnownOrGuessedAdjacentPiece(Pv.PieceRank, Pv.PieceSide, Pv.PiecePerceivedState, InprogressNode[InprogressMove.CurrentPly-1].AdjacentPieces[Fv.ToY-1, Fv.ToX-1, Pv.PieceSide-1], InprogressNode[InprogressMove.CurrentPly-1].AdjacentPieces[Fv.ToY-1, Fv.ToX-1, Pv.OSide-1]
);
switch (InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].SquareID) {
case 1:
// Square holds a piece of side 1
switch (Pv.PieceSide) {
case 1:
Result=AccessSet.AccessStop;
break;
case 2:
// For a side 2 piece, the win test against a known side 1 piece uses the defender's ActualRank,
// not the PerceivedRank.
Perceived=InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].PerceivedRank;
if (Perceived>=1 && Perceived<=12) {
if (AttackerWins.__Global.AttackerWins(Pv.PieceRank, InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].ActualRank)) {
Result=SetAccessToUse(ref Pv, ref Fv, ref Av
);
// Scout reaching the spy by a range move
if (Pv.PieceRank==9 && InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].ActualRank==10 && ScoutRangeMove.__Global.ScoutRangeMove(Pv.PieceX, Pv.PieceY, Fv.ToX, Fv.ToY)) {
Pv.ReachedSpyByRangeMove=true;
}else{
if (InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].ActualRank==11) {
Pv.ReachedFlag=true;
}else{
if ((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].ActualRank==12 && InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].ShieldBomb) && Distance.__Global.Distance(Fv.ToY, Fv.ToX, InprogressGame.AIFlagY, InprogressGame.AIFlagX)<=2) {
Pv.ReachedShieldBomb=true;
}
}
}
}else{
Result=AccessSet.AccessStop;
}
}else{
// For perceived rank 13, only rank 8 against an actual rank 12 continues on a win. Every other
// result stops.
if (Perceived==13) {
Pv.MoveResult=UUAttackResult.__Global.UUAttackResult(InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo, Fv.ToX, Fv.ToY, Pv.PieceRank, Pv.PieceSide, ScannerResults.DefenderUUAttackedValue[Pv.PieceRank-1, Fv.ToY-1, Fv.ToX-1, Pv.OSide-1]
, Av.AdjacentRisk);
switch (Pv.MoveResult) {
case MoveResultSet.MoveResultWinAttack:
if (Pv.PieceRank==8 && InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].ActualRank==12) {
Result=SetAccessToUse(ref Pv, ref Fv, ref Av
);
}else{
Result=AccessSet.AccessStop;
}
break;
case MoveResultSet.MoveResultDrawAttack:
Result=AccessSet.AccessStop;
break;
case MoveResultSet.MoveResultLoseAttack:
Result=AccessSet.AccessStop;
break;
}
// Detect enemy flag access
if (InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].ActualRank==11) {
Pv.ReachedFlag=true;
}else{
if ((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].ActualRank==12 && InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].ShieldBomb && Pv.MoveResult==MoveResultSet.MoveResultWinAttack) && Distance.__Global.Distance(Fv.ToY, Fv.ToX, InprogressGame.AIFlagY, InprogressGame.AIFlagX)<=2) {
Pv.ReachedShieldBomb=true;
}
}
}
}
break;
}
break;
case 2:
// Square holds a piece of side 2
switch (Pv.PieceSide) {
case 1:
Perceived=InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].PerceivedRank;
// For a side 1 piece, the attack result uses the defender's PerceivedRank and PerceivedState.
if (Perceived>=1 && Perceived<=10) {
Pv.MoveResult=MobilePieceAttackResult.__Global.MobilePieceAttackResult(Pv.PieceRank, InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].PerceivedRank, Pv.PieceSide, InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].PerceivedState
);
switch (Pv.MoveResult) {
case MoveResultSet.MoveResultWinAttack:
Result=SetAccessToUse(ref Pv, ref Fv, ref Av
);
break;
case MoveResultSet.MoveResultDrawAttack:
Result=AccessSet.AccessStop;
break;
case MoveResultSet.MoveResultLoseAttack:
Result=AccessSet.AccessStop;
break;
}
}else{
if (Perceived==11 || Perceived==12) {
if (AttackerWins.__Global.AttackerWins(Pv.PieceRank, InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Fv.ToY, Fv.ToX].PerceivedRank)) {
Result=SetAccessToUse(ref Pv, ref Fv, ref Av
);
}
}else{
if (Perceived==13) {
Pv.MoveResult=UUAttackResult.__Global.UUAttackResult(InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo, Fv.ToX, Fv.ToY, Pv.PieceRank, Pv.PieceSide, ScannerResults.DefenderUUAttackedValue[Pv.PieceRank-1, Fv.ToY-1, Fv.ToX-1, Pv.OSide-1]
, Av.AdjacentRisk);
switch (Pv.MoveResult) {
case MoveResultSet.MoveResultWinAttack:
if (Pv.PieceRank==8 && ScannerResults.DefenderUUAttackedValue[7, Fv.ToY-1, Fv.ToX-1, 1]>0) {
Result=SetAccessToUse(ref Pv, ref Fv, ref Av
);
}else{
Result=AccessSet.AccessStop;
}
break;
case MoveResultSet.MoveResultDrawAttack:
Result=AccessSet.AccessStop;
break;
case MoveResultSet.MoveResultLoseAttack:
Result=AccessSet.AccessStop;
break;
}
}
}
}
break;
case 2:
Result=AccessSet.AccessStop;
break;
}
break;
case 3:
// Free square
Result=SetAccessToUse(ref Pv, ref Fv, ref Av
);
break;
}
return Result;
}
static AccessSet SetAccessToUse(ref PieceVars Pv, ref FromVars Fv, ref AdjacentRiskVars Av) {AccessSet AccessToUse=AccessSet.AccessContinue;
// The first matching risk decides the result. Draw risk or stronger mobile risk stops any piece.
// Ranks 1 to 4 also stop on any GP or UU attack risk. Otherwise the piece continues.
if (Av.AdjacentRisk.RiskDrawAttacked) {
AccessToUse=AccessSet.AccessStop;
}else{
if (Av.AdjacentRisk.RiskStrongerMobileAttacked) {
AccessToUse=AccessSet.AccessStop;
}else{
if ((Pv.PieceRank>=1 && Pv.PieceRank<=4) && (Av.AdjacentRisk.GPAttackRisks != 0)) {
AccessToUse=AccessSet.AccessStop;
}else{

if ((Pv.PieceRank>=1 && Pv.PieceRank<=4) && (Av.AdjacentRisk.UUAttackRisks != 0)) {
AccessToUse=AccessSet.AccessStop;
}
}
}
}
return AccessToUse;

}
static void SetSquareToSquares(ref PieceVars Pv, ref FromVars Fv) {
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].Access = Fv.AccessToUse;
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].FlagThreatNextSquares = 0;
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].FlagProtectNextSquares = 0;
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].BombThreatNextSquares = 0;
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].BombProtectNextSquares = 0;
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].MobileThreatNextSquares = 0;
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].ToSquareDistance = Pv.CurrentDistance;
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquares = 1;
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquare[
        InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquares-1].RouteSquareX=Pv.CurrentX;
InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquare[
        InprogressNode[InprogressMove.CurrentPly-1].SquareToSquares[Pv.PieceY-1, Pv.PieceX-1, Fv.ToY-1, Fv.ToX-1].PriorSquares-1].RouteSquareY=Pv.CurrentY;
if ((int)Fv.AccessToUse==1) {
// Write to list (movables can continue from this write)
Pv.WriteCount=((byte)(Pv.WriteCount+1));
// WriteCount is a byte. It stays within the 100-entry list because each square enters at most
// once.
Pv.CurrentSquareList[Pv.WriteList, Pv.WriteCount-1].ReadWriteX=Fv.ToX;
Pv.CurrentSquareList[Pv.WriteList, Pv.WriteCount-1].ReadWriteY=Fv.ToY;
// 
// Update this square's state (number of squares that can be reached from that)
InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Pv.PieceY, Pv.PieceX].FreeRange = ((byte)(InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Pv.PieceY, Pv.PieceX].FreeRange+1));
}
}
static void ForMobileOnly(ref PieceVars Pv) {
byte A0;
byte Xx;
byte Yy;
for (A0=1; (A0<=4); A0++) {
// StandardOrder supplies the four orthogonal offsets. Squares outside the board rely on SquareID 0
// to be skipped.
Xx=((byte)(Pv.CurrentX+GameBoard.StandardOrder[A0-1].DimensionX));
Yy=((byte)(Pv.CurrentY+GameBoard.StandardOrder[A0-1].DimensionY));
if ((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID != 0)) {
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
}
}
}
/// <summary>
/// A whole line of free squares is one move, so every square along it is recorded at the same
/// CurrentDistance, with the line's start square as its prior square.
/// </summary>
static void ForScout(ref PieceVars Pv) {
bool KeepGoing;
// For CurrentX search upper direction
byte Xx=Pv.CurrentX;
// Detect free up
byte Yy=((byte)(Pv.CurrentY+1));
// The adjacent square is always routed, so an adjacent enemy can be attacked even when range
// attacks are off.
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
// Within these loops, KeepGoing means the line has ended.
if ((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==3)) {
KeepGoing=false;
// Search up scout paths
while ((Yy<=10) && (!KeepGoing)) {
Yy++;
// It's free, continue
if ((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==3)) {
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
}else{
// Possible to attack, record it and break
if (((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==Pv.OSide) && ((int)GameSettings.ScoutRangeAttacksState==1))) {
// A square beyond free squares is routed only when it holds an opponent piece and range attacks
// are enabled. The line stops there either way.
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
}
KeepGoing=true;
}
}
}
// For CurrentX search downward direction
Yy=((byte)(Pv.CurrentY-1));
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
if ((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==3)) {
KeepGoing=false;
// Search down scout paths
while ((Yy>=1) && (!KeepGoing)) {
Yy--;
// It's free, continue
if ((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==3)) {
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
}else{
// Possible to attack, record it and break
if (((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==Pv.OSide) && ((int)GameSettings.ScoutRangeAttacksState==1))) {
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
}
KeepGoing=true;
}
}
}
// For CurrentY search right direction
Yy=Pv.CurrentY;
Xx=((byte)(Pv.CurrentX+1));
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
if ((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==3)) {
KeepGoing=false;
// Search right scout paths
while ((Xx<=10) && (!KeepGoing)) {
Xx++;
// It's free, continue
if ((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==3)) {
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
}else{
// Possible to attack, record it and break
if (((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==Pv.OSide) && ((int)GameSettings.ScoutRangeAttacksState==1))) {
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
}
KeepGoing=true;
}
}
}
// For CurrentY search left direction
Xx=((byte)(Pv.CurrentX-1));
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
if ((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==3)) {
KeepGoing=false;
// Search left scout paths
while ((Xx>=1) && (!KeepGoing)) {
Xx--;
// It's free, continue
if ((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==3)) {
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
}else{
// Possible to attack, record it and break
if (((InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[Yy, Xx].SquareID==Pv.OSide) && ((int)GameSettings.ScoutRangeAttacksState==1))) {
Route(ref Pv, Pv.CurrentX, Pv.CurrentY, Xx, Yy);
}
KeepGoing=true;
}
}
}
}
/// <summary>
/// This struct holds the search state shared by the helpers: the two read/write lists, the
/// Evaluated marks, the current distance and square, and the Reached flags.
/// </summary>
struct PieceVars {
public byte PieceRank;
public byte PieceSide;
public globals.PerceivedSet PiecePerceivedState;
public byte OSide;
public byte PieceX;
public byte PieceY;
public bool ReachedSpyByRangeMove;
public bool ReachedFlag;
public bool ReachedShieldBomb;
public MoveResultSet MoveResult;
public byte CurrentDistance;
public byte CurrentX;
public byte CurrentY;
public byte WriteCount;
public ReadWriteListRecord[,] CurrentSquareList;
public byte WriteList;
public bool[,] Evaluated;
}
struct FromVars {
public byte ToY;
public byte ToX;
public AccessSet AccessToUse;
}
struct AdjacentRiskVars {
public AdjacentRiskRecord AdjacentRisk;
}
}
}
